/*
 * Manages the counting machines attached over USB, for three kinds of counter. One kind is opened
 * through LibUsbDotNet and kept in a keyed service pool, each device with its own heartbeat
 * thread. A B-type counter is opened through its own driver and polled by one thread. A ZRB-type
 * counter is watched by a background polling thread. startUsbServer subscribes to device
 * notifications, then tries the three kinds in that order and stops at the first that opens.
 * Arrival and removal events are routed to the open and close helpers by product and vendor id.
 * These helpers share the GlobalStatus fields, the UsbDeviceChanged event and the usbConnect
 * signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using LibUsbDotNet.DeviceNotify;
using System.Threading;
using EvroRel;
using LibUsbDotNet.DeviceNotify.Info;
using EvroRel.UsbTransfer;
using EvroRel.Common;

namespace EvroRel.Common
{
    /// <summary>
    /// Static-only coordinator: all state lives in static fields, so there is one pool and one set
    /// of status flags per process.
    /// </summary>
    public sealed class UsbServer
    {
        //BC类机服务池
        static Dictionary<string, BillCounterService> serverDic = new Dictionary<string, BillCounterService>();
        /// <summary>
        /// Taken by openDevice, closeDevice and closeDeviceInThread around each check-then-change
        /// of serverDic, so a key test and its add or remove happen as one step.
        /// </summary>
        static object serverDicLock = new object();

        //是否已经有BC类机连接
        static bool isbcConnected = false;

        //ZRB类机是否已经通知过断开
        static bool isZRBUnConnectNoticed = false;

        public delegate void UsbDeviceChangedEventHandler(object sender, UsbConnectionEventArgs e);
        /// <summary>
        /// Raised with the sender string "UsbNotice" and a connection flag. The flag is true once a
        /// device has finished its startup sequence in a heartbeat thread, and false on a close or
        /// a failed open.
        /// </summary>
        public static event UsbDeviceChangedEventHandler UsbDeviceChanged;

        public delegate void BtypeRealTimeCount(DataBeans.BtypeRealTimeCount brtc);
        /// <summary>
        /// Raised by the B-type heartbeat loop, roughly every 300 ms, whenever the driver returns a
        /// non-null count.
        /// </summary>
        public static event BtypeRealTimeCount BtypeCount;

        /// <summary>
        /// Created and subscribed once in startUsbServer.
        /// </summary>
        static IDeviceNotifier DevNotifier;

        /// <summary>
        /// Auto-reset, so each Set releases one waiting thread and then clears itself. It is set
        /// after connect and disconnect state changes so that a waiter can re-read GlobalStatus.
        /// </summary>
        public static AutoResetEvent usbConnect = new AutoResetEvent(false);

        //打开设备
        static bool openDevice(int pid, int vid)
        {
            // Returns true after opening and pooling the first matching device. Returns false if
            // nothing matches, if every match is already pooled, or if Open fails for each.
            bool flag = false;
            UsbRegDeviceList devices = UsbDevice.AllDevices;

            foreach (UsbRegistry regDevice in devices)
            {

                if (regDevice.Pid == pid && regDevice.Vid == vid)
                {
                    // The key is the last backslash-separated segment of the symbolic name;
                    // the removal event's full name is cut the same way to find it again.
                    string[] spstr = regDevice.SymbolicName.Split('\\');
                    string key = spstr[spstr.Length - 1];
                    lock (serverDicLock)
                    {
                        // A device whose key is already pooled is skipped, so a repeated arrival
                        // for the same device does not open it a second time.
                        if (serverDic.Keys.Contains(key))
                        {
                            continue;
                        }
                        UsbDevice myDevice = null;
                        if (regDevice.Open(out myDevice))
                        {
                            wrBillCounter mapper = new wrBillCounter(myDevice, key);
                            // The wrapper is opened before the service and thread are built, and
                            // the heartbeat thread starts talking to it at once.
                            mapper.open();

                            //创建心跳线程
                            Thread ct = new Thread(BillCounterHeartBeat);
                            ct.IsBackground = true;

                            // The service is added to serverDic before the thread starts, because
                            // the heartbeat loop later indexes serverDic by this key and would
                            // throw if the entry were missing.
                            BillCounterService bcmapper = new BillCounterService(mapper, ct);

                            serverDic.Add(key, bcmapper);

                            ct.Start(key);

                            // CounterType "A" is what the removal branch of
                            // DevNotifier_OnDeviceNotify checks before it closes a pooled device.
                            GlobalStatus.CounterType = "A";
                            GlobalStatus.Devicestatus = true;
                            usbConnect.Set();

                            flag = true;
                            isbcConnected = true;
                            // The loop stops after the first device it opens, so one call adds at
                            // most one pool entry.
                            break;
                        }
                    }
                }
            }
            if (flag)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //打开B型机设备
        static bool openBtypeDevice()
        {
            // Any earlier B-type heartbeat thread and driver handle are torn down first, so a
            // reopen starts from a fresh handle. Any exception, including one from open, makes the
            // method return false.
            try
            {
                if (GlobalStatus.BtypeHeartBeat != null && GlobalStatus.BtypeHeartBeat.IsAlive)
                {
                    GlobalStatus.BtypeHeartBeat.Abort();
                }

                if (GlobalStatus.BtypeCounter != null)
                {
                    EvroRel.BtypeCounter.BtypeCounter.close(GlobalStatus.BtypeCounter);
                }
                // A null handle from open means no B-type device could be opened; status is left
                // untouched in that case.
                GlobalStatus.BtypeCounter = EvroRel.BtypeCounter.BtypeCounter.open();
                if (GlobalStatus.BtypeCounter == null)
                {
                    return false;
                }

                Thread btHeartBeat = new Thread(() => BtypeCounterHeartBeat());
                btHeartBeat.IsBackground = true;

                GlobalStatus.BtypeHeartBeat = btHeartBeat;
                btHeartBeat.Start();

                GlobalStatus.CounterType = "B";
                GlobalStatus.Devicestatus = true;
                usbConnect.Set();

                isbcConnected = true;

                return true;
            }
            catch
            {
                return false;
            }
        }

        //关闭ABC类机设备
        static void closeDevice(string symboName)
        {
            // Acts only if the key is pooled; an unknown key does nothing and raises no event. The
            // steps are: abort the heartbeat if it is alive, close the counter, remove the entry,
            // clear the status, notify.
            lock (serverDicLock)
            {
                if (serverDic.Keys.Contains(symboName))
                {
                    if (serverDic[symboName].GetCurrencyThread.IsAlive)
                    {
                        serverDic[symboName].GetCurrencyThread.Abort();
                    }
                    serverDic[symboName].GetMyBillCounter.close();
                    serverDic.Remove(symboName);

                    GlobalStatus.CounterType = "";
                    GlobalStatus.Devicestatus = false;
                    isbcConnected = false;

                    if (UsbDeviceChanged != null)
                    {
                        UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
                    }
                    usbConnect.Set();
                }
            }
        }

        //关闭ABC类机设备(线程里调用)
        static void closeDeviceInThread(string symboName)
        {
            // Called by the heartbeat thread at its own end. For that reason it does not abort the
            // heartbeat thread, since aborting the current thread would end this call before the
            // cleanup. It also leaves CounterType unchanged.
            lock (serverDicLock)
            {
                if (serverDic.Keys.Contains(symboName))
                {
                    serverDic[symboName].GetMyBillCounter.close();
                    serverDic.Remove(symboName);

                    GlobalStatus.Devicestatus = false;
                    isbcConnected = false;

                    if (UsbDeviceChanged != null)
                    {
                        UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
                    }
                    usbConnect.Set();
                }
            }
        }

        //关闭B型机设备
        static void closeBtypeDevice()
        {
            // Runs the whole teardown even when no B-type device is open, so it always raises a
            // disconnect notice and sets usbConnect.
            if (GlobalStatus.BtypeHeartBeat != null && GlobalStatus.BtypeHeartBeat.IsAlive)
            {
                GlobalStatus.BtypeHeartBeat.Abort();
            }

            if (GlobalStatus.BtypeCounter != null)
            {
                EvroRel.BtypeCounter.BtypeCounter.close(GlobalStatus.BtypeCounter);
            }

            GlobalStatus.CounterType = "";
            GlobalStatus.Devicestatus = false;
            isbcConnected = false;

            if (UsbDeviceChanged != null)
            {
                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
            }
            usbConnect.Set();
        }

        //关闭B型机设备(线程里调用)
        static void closeBtypeDeviceInThread()
        {
            // Clears only the flags and notifies. The driver handle and thread stay in
            // GlobalStatus until the next openBtypeDevice or closeBtypeDevice releases them.
            GlobalStatus.Devicestatus = false;
            isbcConnected = false;

            if (UsbDeviceChanged != null)
            {
                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
            }
            usbConnect.Set();
        }

        static void DevNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            // Arrivals are ignored while any counter is marked connected, and removals are ignored
            // while none is.
            try
            {
                if (e.EventType == EventType.DeviceArrival)
                {
                    if (isbcConnected)
                    {
                        return;
                    }
                    bool flag = false;
                    // Vendor and product ids select the A-type path; the second pair selects the
                    // B-type path. Any other device leaves flag false and raises a disconnect
                    // notice, unless a ZRB counter is connected.
                    if (e.Device.IdProduct == 22353 && e.Device.IdVendor == 1155)
                    {
                        flag = openDevice(e.Device.IdProduct, e.Device.IdVendor);
                    }
                    else if (e.Device.IdProduct == 259 && e.Device.IdVendor == 3690)
                    {
                        flag = openBtypeDevice();
                    }
                    //打开设备失败，发送设备断开通知
                    if (!flag && !(GlobalStatus.CounterType == "ZRB" && GlobalStatus.Devicestatus))
                    {
                        GlobalStatus.CounterType = "";
                        GlobalStatus.Devicestatus = false;
                        if (UsbDeviceChanged != null)
                        {
                            UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
                        }
                        usbConnect.Set();
                    }
                }
                else if (e.EventType == EventType.DeviceRemoveComplete)
                {
                    if (!isbcConnected)
                    {
                        return;
                    }
                    if (e.Device.IdProduct == 22353 && e.Device.IdVendor == 1155)
                    {
                        // A removal closes the pool entry only while the active type is "A", so a
                        // removal of the same ids during another type's session is ignored.
                        if (GlobalStatus.CounterType == "A")
                        {
                            // The key is cut the same way as in openDevice, so it matches the
                            // pooled entry.
                            string[] spstr = e.Device.SymbolicName.FullName.Split('\\');
                            closeDevice(spstr[spstr.Length - 1]);
                        }
                    }
                    else if (e.Device.IdProduct == 259 && e.Device.IdVendor == 3690)
                    {
                        if (GlobalStatus.CounterType == "B")
                        {
                            closeBtypeDevice();
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // Exceptions are written to the console and swallowed, so they do not propagate
                // back into the notifier.
                Console.WriteLine(er.Message);
            }
        }


        //启动事件
        public static void startUsbServer()
        {
            // The handler is subscribed before probing, so a device plugged in during the probe
            // still raises an arrival event.
            DevNotifier = DeviceNotifier.OpenDeviceNotifier();
            DevNotifier.Enabled = true;
            DevNotifier.OnDeviceNotify += new EventHandler<DeviceNotifyEventArgs>(DevNotifier_OnDeviceNotify);

            if (openDevice(22353, 1155))
            {
                return;
            }
            if (openBtypeDevice())
            {
                return;
            }
            // openZRBtypeDevice returns true whenever its thread starts, so the "not found" notice
            // below is reached only if that start throws. Otherwise the ZRB thread reports the
            // status itself.
            if (openZRBtypeDevice())
            {
                return;
            }

            //打开设备失败，发送“未发现设备”事件
            GlobalStatus.Devicestatus = false;
            if (UsbDeviceChanged != null)
            {
                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
            }
            usbConnect.Set();
        }

        //关闭事件
        public static void stopUsbServer()
        {
            // Drains the pool one entry at a time: abort the heartbeat if it is alive, close the
            // counter, remove the entry.
            while (serverDic.Count > 0)
            {
                var first = serverDic.ElementAt(0);
                if (first.Value.GetCurrencyThread.IsAlive)
                {
                    first.Value.GetCurrencyThread.Abort();
                }
                first.Value.GetMyBillCounter.close();
                serverDic.Remove(first.Key);
            }
            // The B-type and ZRB closes run unconditionally, and each raises a disconnect notice
            // and sets usbConnect, so a stop can produce two such notices.
            closeBtypeDevice();
            closeZRBtypeDevice();
        }

        //a/b/c类机心跳心脑
        private static void BillCounterHeartBeat(object symboName)
        {
            // Runs a startup sequence against the counter, announces the connection, then loops on
            // heartbeats until they keep failing, and finally removes its own pool entry.
            bool flag = false;
            // Takes the first pooled counter; the heartbeat loop below looks its counter up by the
            // key instead.
            wrBillCounter myBillCounter = getBillCounter();

            // Five SleepAbandon calls, 100 ms apart, take about half a second before the first
            // query.
            for (int i = 0; i < 5; i++)
            {
                USBInterface.SleepAbandon();
                Thread.Sleep(100);
            }

            //开机获取DSP版本信息
            for (int i = 0; i < 3; i++)
            {
                if (USBInterface.GetDeviceSion())
                {
                    myBillCounter.ctrlVersion = DataBeans.MACHINEVersion.CTRL_ver;
                    myBillCounter.dispVersion = DataBeans.MACHINEVersion.DSP_ver;
                    myBillCounter.imagVersion = DataBeans.MACHINEVersion.IMG_ver;
                    flag = true;
                    break;
                }
            }
            // If all three version queries fail, it waits about 3.5 s (35 × 100 ms) and tries
            // three more times. If those fail too, the version fields stay unset and startup
            // continues.
            if (!flag)
            {
                for (int i = 0; i < 35; i++)
                {
                    USBInterface.SleepAbandon();
                    Thread.Sleep(100);
                }
                for (int i = 0; i < 3; i++)
                {
                    if (USBInterface.GetDeviceSion())
                    {
                        myBillCounter.ctrlVersion = DataBeans.MACHINEVersion.CTRL_ver;
                        myBillCounter.dispVersion = DataBeans.MACHINEVersion.DSP_ver;
                        myBillCounter.imagVersion = DataBeans.MACHINEVersion.IMG_ver;

                        break;
                    }
                }
            }

            //开机获取设备信息
            for (int i = 0; i < 3; i++)
            {
                if (USBInterface.GetVersion())
                {
                    myBillCounter.machineNo = DataBeans.DeviceMess.DSerial;
                    break;
                }
            }

            //获取当前机型支持币种
            byte[] typeSupport = USBInterface.getCurrencyType();
            // A null reply leaves currencyType as it was. Otherwise each byte becomes a flag, with
            // any nonzero byte meaning true; for example {0x01, 0x00, 0x05} gives {true, false,
            // true}.
            if (typeSupport != null)
            {
                myBillCounter.currencyType = new bool[typeSupport.Length];
                for (int i = 0; i < typeSupport.Length; i++)
                {
                    myBillCounter.currencyType[i] = typeSupport[i] == (byte)0x00 ? false : true;
                }
            }

            //获取当前机型支持币种切换情况
            byte[] switchSupport = USBInterface.getCurrencyTypeSwitch();
            if (switchSupport != null)
            {
                myBillCounter.currencyTypeSwitch = new bool[switchSupport.Length];
                for (int i = 0; i < switchSupport.Length; i++)
                {
                    myBillCounter.currencyTypeSwitch[i] = switchSupport[i] == (byte)0x00 ? false : true;
                }
            }
            //获取联合厂商
            USBInterface.getOEMcontact();
            //同步时间
            DateTime dt = DateTime.Now;
            // Sets the device clock to the host's local time, to the second.
            USBInterface.timeAsyn(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            USBInterface.clearTemp();

            //同步设备原有属性
            GlobalStatus.setLanguage = USBInterface.queryUsingLanguage();
            GlobalStatus.setBusynessType = USBInterface.queryUsingBusynessType();
            USBInterface.syncInfo();
            USBInterface.beep();

            //发送设备连接事件
            if (UsbDeviceChanged != null)
            {
                // The connect notice is raised on its own background thread, so the heartbeat loop
                // starts without waiting for the handlers.
                Thread startNoticeT = new Thread(new ThreadStart(
                    () =>
                    {
                        UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, true));
                    }
                    ));
                startNoticeT.IsBackground = true;
                startNoticeT.Start();
            }

            int cnt = 0;
            string tsymboName = (String)symboName;
            // The heartbeat transfer is disposed when the loop exits, which releases its command
            // registration on the counter.
            using (EvroRel.UsbTransfer.heartBeatTransfer hbt = new EvroRel.UsbTransfer.heartBeatTransfer(serverDic[tsymboName].GetMyBillCounter)) 
            {
                while (true)
                {
                    // cnt counts consecutive failures, and any success resets it to 0. After 11
                    // failures cnt is 11, so the 12th consecutive failure breaks the loop, roughly
                    // 12 × 30 ms plus the transfer time.
                    if (hbt.transfer())
                    {
                        cnt = 0;
                    }
                    else
                    {
                        if (cnt > 10)
                        {
                            break;
                        }
                        cnt++;
                    }
                    Thread.Sleep(30);
                }
            }
            // A failed heartbeat ends in the pool entry being removed and a disconnect notice
            // being raised.
            closeDeviceInThread((String)symboName);
        }

        //b类型币数器【以及吐币】心跳线程
        private static void BtypeCounterHeartBeat()
        {
            // With no driver handle there is nothing to poll, so the thread reports a disconnect
            // and ends.
            if (GlobalStatus.BtypeCounter == null)
            {
                closeBtypeDeviceInThread();
                return;
            }

            //清空的
            EvroRel.BtypeCounter.MA101.MA101_ClearDevBuffer(GlobalStatus.BtypeCounter.bridge);
            // The device buffer is cleared and the four-byte mode command is sent before the
            // version query.
            byte[] Cmdcode = new byte[4];
            Cmdcode[0] = 0x01;
            Cmdcode[1] = 0x02;
            Cmdcode[2] = 0x00;
            Cmdcode[3] = 0x01;
            EvroRel.BtypeCounter.MA101.MA101_SetMode(GlobalStatus.BtypeCounter.bridge, Cmdcode, (byte)Cmdcode.Length);


            string version = EvroRel.BtypeCounter.transfer.getVersion(GlobalStatus.BtypeCounter);
            GlobalStatus.BtypeVersion = version;

            // A null version means the device did not answer; the status is cleared and the thread
            // ends without a connect notice.
            if (version == null)
            {
                closeBtypeDeviceInThread();
                return;
            }
            // DSerial is set to a fixed string, since this path reads no serial number from the
            // device.
            DataBeans.DeviceMess.DSerial = "JBYD-HKXXXX(X)";

            if (UsbDeviceChanged != null)
            {
                Thread startNoticeT = new Thread(new ThreadStart(
                    () =>
                    {
                        UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, true));
                    }
                    ));
                startNoticeT.IsBackground = true;
                startNoticeT.Start();
            }

            DataBeans.BtypeRealTimeCount brtc = null;



            // Polls every 300 ms with no exit of its own; only an abort from openBtypeDevice or
            // closeBtypeDevice stops it. Null results are skipped.
            while (true)
            {
                brtc = EvroRel.BtypeCounter.transfer.heartBeat(GlobalStatus.BtypeCounter);
                if (brtc != null && BtypeCount != null)
                {
                    BtypeCount(brtc);
                }
                Thread.Sleep(300);
            }
        }

        //打开ZRB类机设备
        static bool openZRBtypeDevice()
        {
            try
            {
                // Only restarts the polling thread and does not look for a device. The connection
                // state comes from GlobalStatus.Devicestatus, which the thread reads after each
                // ZRB heartbeat call.
                if (GlobalStatus.ZRBtypeHeartBeat != null && GlobalStatus.ZRBtypeHeartBeat.IsAlive)
                {
                    GlobalStatus.ZRBtypeHeartBeat.Abort();
                }

                Thread btHeartBeat = new Thread(() => ZRBtypeCounterHeartBeat());
                btHeartBeat.IsBackground = true;

                GlobalStatus.ZRBtypeHeartBeat = btHeartBeat;
                btHeartBeat.Start();

                return true;
            }
            catch
            {
                return false;
            }
        }

        //关闭ZRB类机设备
        static void closeZRBtypeDevice()
        {
            // Aborts the polling thread if it is alive and always raises a disconnect notice,
            // whether or not a ZRB device was online.
            if (GlobalStatus.ZRBtypeHeartBeat != null && GlobalStatus.ZRBtypeHeartBeat.IsAlive)
            {
                GlobalStatus.ZRBtypeHeartBeat.Abort();
            }

            GlobalStatus.Devicestatus = false;
            isbcConnected = false;

            if (UsbDeviceChanged != null)
            {
                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
            }
            usbConnect.Set();
        }

        //关闭ZRB类机设备(线程里调用)
        static void closeZRBtypeDeviceInThread()
        {
            // Clears only the flags and notifies; the polling thread is left running.
            GlobalStatus.Devicestatus = false;
            isbcConnected = false;

            if (UsbDeviceChanged != null)
            {
                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
            }
            usbConnect.Set();
        }

        //ZRB类机心跳线程
        private static void ZRBtypeCounterHeartBeat()
        {
            // laststatus holds the previous pass's Devicestatus, so a connect notice is raised
            // only on a change from false to true.
            bool laststatus = GlobalStatus.Devicestatus;

            while (true)
            {
                try
                {
                    //如果正在联机中，就跳过
                    if ((GlobalStatus.CounterType == "A" && GlobalStatus.Devicestatus) ||
                        (GlobalStatus.CounterType == "B" && GlobalStatus.Devicestatus))
                    {
                        // While an A- or B-type counter is online, the ZRB device is not polled;
                        // the thread just rechecks every 3 s.
                        Thread.Sleep(3000);
                        continue;
                    }


                    EvroRel.ZRBtypeCounter.ZRBtypeCounter.HeartBeat();

                    if (GlobalStatus.Devicestatus)
                    {
                        // Resetting the flag lets the next loss be announced once.
                        isZRBUnConnectNoticed = false;
                        GlobalStatus.CounterType = "ZRB";

                        if (UsbDeviceChanged != null && (!laststatus))
                        {
                            UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, true));
                        }
                        // usbConnect is set on every connected pass, about every 3 s, not only
                        // when the state changes.
                        usbConnect.Set();
                    }
                    else
                    {
                        // A disconnect notice is sent once per loss, until a later connected pass
                        // resets the flag.
                        if (!isZRBUnConnectNoticed)
                        {
                            if (UsbDeviceChanged != null)
                            {
                                UsbDeviceChanged("UsbNotice", new UsbConnectionEventArgs(null, false));
                            }
                            isZRBUnConnectNoticed = true;
                            usbConnect.Set();
                        }
                    }
                    laststatus = GlobalStatus.Devicestatus;
                    Thread.Sleep(3000);


                }
                catch (Exception e)
                {
                    // The error is logged and the loop continues with the next pass.
                    Console.WriteLine("示例BC类机心跳发生错误：" + e.StackTrace);
                }
            }
        }

        //静态方法获取BillCounter对象
        public static wrBillCounter getBillCounter()
        {
            // Returns the counter of the first pool entry, or null when the pool is empty.
            if (serverDic.Count > 0)
            {
                return serverDic.Values.ElementAt(0).GetMyBillCounter;
            }
            else
            {
                return null;
            }
        }

    }

    /// <summary>
    /// Pairs a pooled counter with its heartbeat thread, so the close paths can abort the thread
    /// and close the counter together.
    /// </summary>
    class BillCounterService
    {
        private wrBillCounter myBillCounter;
        private Thread currencyThread;

        public BillCounterService(wrBillCounter bc, Thread ct)
        {
            this.myBillCounter = bc;
            this.currencyThread = ct;
        }
        public wrBillCounter GetMyBillCounter
        {
            get
            {
                return myBillCounter;
            }
        }
        public Thread GetCurrencyThread
        {
            get
            {
                return currencyThread;
            }
        }
    }
}
