/*
 * Drives the real-time counting screen: the constructor starts four endless background threads
 * that poll the note queue, attach sensor data to flagged notes, drop repeated batches from
 * today's total, and refresh today's collect and pay sums from SQLite. Each note taken from
 * ObjectQuene goes through setRealTimeViewData on the UI dispatcher. That method resets the batch
 * display when the serial number is 1, then updates the note list, face-value tally, amount, count
 * and exchange labels. checkFakeNote routes each note into the shared GlobalsVars queues and may
 * open the fake-note window. Threads coordinate through three static AutoResetEvents, and the
 * static bolIsCollectMoney decides the business type stamped on every record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.UI.VirtualPanel;

using EvroRel;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// RealTimeViewUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class RealTimeViewUserControl : UserControl
    {
        /// <summary>
        /// Logger for USB-change failures and for the start, end and failure of the CSV export.
        /// </summary>
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// Set by checkFakeNote after it queues a record with SensorDataIn; getSensorDataThread
        /// waits on it. Because it auto-resets, several Sets before one wait give one wake-up, and
        /// each wake-up takes one record from SensorDataOut.
        /// </summary>
        private static AutoResetEvent GetSensorDataEvent = new AutoResetEvent(false);
        /// <summary>
        /// True means collect and false means pay. It is static, so every instance shares it;
        /// setMoneyInfoDB maps it to BusinessType "2" for collect and "1" for pay, and the SQL sums
        /// in statistical use the same codes.
        /// </summary>
        private static bool bolIsCollectMoney = true;
        /// <summary>
        /// Set by setRealTimeViewData when a new count starts and the previous batch's compare list
        /// has been queued; it wakes removeDuplicate.
        /// </summary>
        private static AutoResetEvent RemoveDuplicate = new AutoResetEvent(false);
        /// <summary>
        /// Created signalled, so statistical queries once as soon as its thread starts; later set
        /// at the end of a count (ReadStop) and on a currency-type change.
        /// </summary>
        private static AutoResetEvent StatisticalStart = new AutoResetEvent(true);

        /// <summary>
        /// Maps face value to the number of genuine notes of the current batch. Cleared by
        /// clearNowCurrencyInfo and clearAllInfoByTellerChg.
        /// </summary>
        Hashtable htFaceValue = new Hashtable();
        /// <summary>
        /// Currency type used as the source for the exchange labels; starts at 1 and is replaced by
        /// any note with a non-zero currency type and by currencyTypeEvent.
        /// </summary>
        uint intNowCurrency = 1;
        /// <summary>
        /// Running amount of the current batch, built up by viewCurrencyAmount and multiplied by
        /// each rate in viewExchangeInfo; reset to 0 by both clear methods.
        /// </summary>
        int intNowTotal;
        /// <summary>
        /// An instance field set to true, so the subscription block in the constructor runs for
        /// every new instance.
        /// </summary>
        private bool isFirstLoad = true;
        //保存窗口
        public FakeNoteViewWindow fakeview = null;
        /// <summary>
        /// Virtual panel window created hidden in initRealTimeViewWindow. The business-type
        /// handlers write its icon and labels inside dispatched actions, so it must exist before
        /// those actions run.
        /// </summary>
        private VirtualPanelWindow vpw = null;

        /// <summary>
        /// First MainWindow found among the open windows during initialisation, or null if there
        /// was none; used for tab switching, the tray icon blink and the visibility check before
        /// the warning window opens.
        /// </summary>
        MainWindow findedWin = null;

        //强制关闭窗口WM_CLOSE
        public const int WM_CLOSE = 0x0010;
        /// <summary>
        /// Win32 lookup of a top-level window by title alone (class name null); returns IntPtr.Zero
        /// when no window matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Posts a message to a window's queue and returns without waiting for it to be handled;
        /// used here only with WM_CLOSE.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 构造函数，数据初期化
        /// </summary>
        public RealTimeViewUserControl()
        {
            // The XAML controls must exist before initRealTimeViewWindow writes the labels and
            // starts threads that dispatch to them.
            InitializeComponent();
            initRealTimeViewWindow();

            //画面加载时候处理
            if (isFirstLoad)
            {
                // RealTimeView_Loaded runs each time GlobalValuesManager raises
                // OnUpdateRealTimeExchange; it reapplies the business type, the currency type and
                // the exchange labels.
                GlobalValuesManager.OnUpdateRealTimeExchange += RealTimeView_Loaded;
                // Device business-type changes (0 collect, 1 pay) update the icon and labels here
                // and on the virtual panel.
                GlobalStatus.busynessTypeChanged += GlobalStatus_busynessTypeChanged;
                // On reconnect the current global business type is applied again so the display
                // matches the device.
                UsbServer.UsbDeviceChanged += UsbServer_UsbDeviceChanged;
                // Summary counts sent by the device replace the per-note display; see
                // UsbServer_BtypeCount.
                UsbServer.BtypeCount += UsbServer_BtypeCount;

                isFirstLoad = false;
            }
        }

        /// <summary>
        /// USB状态变化时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UsbServer_UsbDeviceChanged(object sender, UsbConnectionEventArgs e)
        {
            //插入USB
            try
            {
                // Only a connect event is handled; a disconnect does nothing in this handler.
                if (e.isConnected)
                {
                    // Passes the global business type through the same handler used for device
                    // changes, updating this control and the virtual panel.
                    GlobalStatus_busynessTypeChanged(GlobalStatus.getBusynessType);
                }
            }
            catch (Exception ee)
            {
                // The exception is logged and swallowed here, so it does not reach UsbServer's
                // event raiser.
                log.Error("插拔USB设备时失败!", ee);
            }
        }

        /// <summary>
        /// 联机计数模式的时候
        /// </summary>
        /// <param name="brtc"></param>
        void UsbServer_BtypeCount(BtypeRealTimeCount brtc)
        {
            // Invoke runs the update on the UI thread and blocks the calling thread until it
            // finishes, because every step writes controls.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action
                (
                    delegate()
                    {
                        //清空画面信息，汇总等
                        clearNowCurrencyInfo();

                        // When YiChang is set, only the display cleared just above remains.
                        if (!brtc.YiChang)
                        {
                            // Zhg1 is shown as the note count.
                            viewCurrencyTotalNumber(brtc.Zhg1);

                            // The amount source depends on two flags: Yuan alone shows Zhg2
                            // directly, Zhang2 alone sums the per-denomination counts, and any
                            // other combination leaves the zero total set by clearNowCurrencyInfo.
                            // The currency mark is always that of type 1.
                            if (brtc.Yuan && !brtc.Zhang2)
                            {
                                viewCurrencyAmount("1", brtc.Zhg2.ToString());
                            }
                            else if (!brtc.Yuan && brtc.Zhang2)
                            {
                                // Example: Num100 = 3, Num20 = 2 and Num5 = 1 give 300 + 40 + 5 =
                                // 345.
                                int total = 100 * brtc.Num100 + 50 * brtc.Num50 + 20 * brtc.Num20 + 10 * brtc.Num10 + 5 * brtc.Num5;
                                viewCurrencyAmount("1", total.ToString());
                            }

                            // A local tally for this summary only; htFaceValue is left as
                            // clearNowCurrencyInfo emptied it.
                            Hashtable ht = new Hashtable();

                            // Zero counts are skipped so they do not appear in the breakdown text.
                            if (brtc.Num5 != 0)
                            {
                                ht.Add(5, brtc.Num5);
                            }

                            if (brtc.Num10 != 0)
                            {
                                ht.Add(10, brtc.Num10);
                            }

                            if (brtc.Num20 != 0)
                            {
                                ht.Add(20, brtc.Num20);
                            }

                            if (brtc.Num50 != 0)
                            {
                                ht.Add(50, brtc.Num50);
                            }

                            if (brtc.Num100 != 0)
                            {
                                ht.Add(100, brtc.Num100);
                            }

                            // With no non-zero denomination both breakdown labels stay empty from
                            // the clear.
                            if (ht.Count != 0)
                            {
                                // Keys are sorted ascending and then walked from the end, so the
                                // highest face value is written first.
                                ArrayList listKey = new ArrayList(ht.Keys);
                                listKey.Sort();

                                string strFaceValue = "";
                                string strFaceValueAdd = "";
                                // Once one entry has gone to the second label, every later entry
                                // goes there too, keeping the descending order across both lines.
                                bool isTwo = false;

                                for (int i = listKey.Count - 1; i >= 0; i--)
                                {
                                    if (isTwo)
                                    {
                                        strFaceValueAdd += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], ht[listKey[i]], " ");
                                    }
                                    else
                                    {
                                        // Appends the next entry on trial to test whether the
                                        // first line would reach 56 as measured by
                                        // ConvertUtils.GetStrLength; if so, that entry starts the
                                        // second line instead.
                                        string strValue = strFaceValue + string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], ht[listKey[i]], " ");
                                        //对单位进一步优化后英文长度是56，所以此处也手动设成56
                                        if (ConvertUtils.GetStrLength(strValue) >= 56)
                                        {
                                            isTwo = true;
                                            strFaceValueAdd += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], ht[listKey[i]], " ");
                                        }
                                        else
                                        {
                                            strFaceValue += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], ht[listKey[i]], " ");
                                        }
                                    }
                                }

                                // The first label holds the entries that fit; the second holds the
                                // rest, or stays empty.
                                lblNowMoney.Content = strFaceValue;
                                lblNowMoneyAdd.Content = strFaceValueAdd;
                            }

                            // Exchange labels are computed for currency 1 from intNowTotal, which
                            // viewCurrencyAmount has just updated.
                            viewExchangeInfo("1");
                        }
                    }
                )
            );
        }
        /// <summary>
        /// 改变业务类型
        /// </summary>
        public void visualBord_ChangeBusynessType()
        {
            // Toggles collect and pay. The flag flips at once on the calling thread, while the
            // icon and label changes on this control and on vpw are queued with BeginInvoke and
            // appear later.
            if (bolIsCollectMoney)
            {
                bolIsCollectMoney = false;

                Dispatcher.BeginInvoke(new Action(
                () =>
                {
                    // The same image and label visibility are written to vpw so both views show
                    // the same mode.
                    imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                    lblServiceTypeCol.Visibility = System.Windows.Visibility.Hidden;
                    lblServiceTypePay.Visibility = System.Windows.Visibility.Visible;

                    vpw.imgVBusynessType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                    vpw.lblBisunessCol.Visibility = System.Windows.Visibility.Hidden;
                    vpw.lblBisunessPay.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else
            {
                bolIsCollectMoney = true;

                Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                        lblServiceTypeCol.Visibility = System.Windows.Visibility.Visible;
                        lblServiceTypePay.Visibility = System.Windows.Visibility.Hidden;

                        vpw.imgVBusynessType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                        vpw.lblBisunessCol.Visibility = System.Windows.Visibility.Visible;
                        vpw.lblBisunessPay.Visibility = System.Windows.Visibility.Hidden;
                    }));
            }
        }
        /// <summary>
        /// Type 0 selects collect and type 1 selects pay; any other value leaves the flag and
        /// display unchanged. BeginInvoke lets callers on any thread use it, as
        /// UsbServer_UsbDeviceChanged and RealTimeView_Loaded do.
        /// </summary>
        private void GlobalStatus_busynessTypeChanged(int type)
        {
            if (type == 0)
            {
                bolIsCollectMoney = true;

                Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                        lblServiceTypeCol.Visibility = System.Windows.Visibility.Visible;
                        lblServiceTypePay.Visibility = System.Windows.Visibility.Hidden;

                        vpw.imgVBusynessType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                        vpw.lblBisunessCol.Visibility = System.Windows.Visibility.Visible;
                        vpw.lblBisunessPay.Visibility = System.Windows.Visibility.Hidden;
                    }));
            }
            else if (type == 1)
            {
                bolIsCollectMoney = false;

                Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                        lblServiceTypeCol.Visibility = System.Windows.Visibility.Hidden;
                        lblServiceTypePay.Visibility = System.Windows.Visibility.Visible;

                        vpw.imgVBusynessType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                        vpw.lblBisunessCol.Visibility = System.Windows.Visibility.Hidden;
                        vpw.lblBisunessPay.Visibility = System.Windows.Visibility.Visible;
                    }));
            }
        }

        /// <summary>
        /// 画面加载处理逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RealTimeView_Loaded(object sender, RoutedEventArgs e)
        {
            // The business type is reapplied only for counter type "A"; other counter types keep
            // the current collect/pay display.
            if (GlobalStatus.CounterType == "A")
            {
                GlobalStatus_busynessTypeChanged(GlobalStatus.getBusynessType);
            }
            // Runs first so intNowCurrency is already updated when the exchange labels are drawn
            // below.
            currencyTypeEvent(GlobalStatus.getCurrencyType);

            // Invoke blocks until the labels are redrawn; when already on the UI thread it runs
            // the action directly.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
            () =>
            {
                viewExchangeInfo(intNowCurrency.ToString());
            }));
        }

        /// <summary>
        /// 初始化实时显示窗口
        /// </summary>
        private void initRealTimeViewWindow()
        {
            // Fills the exchange labels with zero amounts against LocalCurrency before any note
            // arrives.
            setExchangeRate();
            // Shows today's saved total as the starting value.
            lblToDayTotal.Content = GlobalValuesManager.viewTodayTotal();

            // Each of the four workers is a background thread with an endless loop, so it ends
            // only when the process exits.
            Thread readThread = new Thread(new ThreadStart(
                () =>
                {
                    getRealViewData();
                }))
            {
                IsBackground = true
            };
            readThread.Start();

            // Waits on GetSensorDataEvent and completes records queued for sensor data.
            Thread SensorDataThread = new Thread(new ThreadStart(
                () =>
                {
                    getSensorDataThread();
                }))
            {
                IsBackground = true
            };
            SensorDataThread.Start();

            // Waits on RemoveDuplicate and compares queued batches.
            Thread removeDuplicateThread = new Thread(new ThreadStart(
                () =>
                {
                    removeDuplicate();
                }))
            {
                IsBackground = true
            };
            removeDuplicateThread.Start();

            // Waits on StatisticalStart and requeries today's collect and pay sums.
            Thread statisticalThread = new Thread(new ThreadStart(
                () =>
                {
                    statistical();
                }))
            {
                IsBackground = true
            };
            statisticalThread.Start();

            // Currency-type changes update intNowCurrency, the local currency, the mark image and
            // set StatisticalStart.
            GlobalStatus.currencyTypeChanged += currencyTypeEvent;
            // Takes the first MainWindow among the open windows; if none exists yet, findedWin
            // stays null and the null-checked tab switch and tray blink do nothing.
            foreach (Window w in App.Current.Windows)
            {
                if (w.GetType() == typeof(MainWindow))
                {
                    findedWin = (MainWindow)w;
                    break;
                }
            }
            // Created once and kept hidden; VirtualPanelOpenOrClose_Click shows or hides it.
            vpw = new VirtualPanelWindow();
            vpw.Hide();
        }

        /// <summary>
        /// 得到实时方法从USB的清算机的返回信息，放置在全局变量
        /// </summary>
        private void getRealViewData()
        {
            // Polls every 30 ms: handles at most one queued note, then the end-of-count flag, then
            // the device-dependent buttons. Each step is dispatched synchronously at
            // ApplicationIdle priority, so the loop also waits for the UI to become idle.
            while (true)
            {
                Thread.Sleep(30);
                //读取数据有数据时候进行处理,有效的原则是优先假币
                if (ObjectQuene.Qcount != 0)
                {
                    // Only one note is dequeued per pass, so a backlog is worked off one note per
                    // cycle.
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(
                    () =>
                    {
                        // ChangeTabIsEnable brings the first tab to the front once;
                        // changeToRealTimeView clears the flag when the main window exists.
                        if (GlobalsVars.ChangeTabIsEnable)
                        {
                            changeToRealTimeView();
                        }
                        //获取队列信息
                        Dmoney dmoney = ObjectQuene.OpertQuene();

                        // In closing-count mode the note goes only to the closing list; the
                        // real-time view and the fake-note checks are skipped.
                        if (GlobalsVars.ClosingCountMode)
                        {
                            setClosingCountInfo(dmoney);
                        }
                        else
                        {
                            //机器是RGB图像状态的时候，获取不到纸币信息，点击RGB修改状态才能接收钞纸币信息
                            if (GlobalsVars.IntRGBImageStatus == (int)RGBImageStatusType.RGBMode)
                            {
                                // A note that arrives in RGB mode is dropped; it only switches the
                                // status to real-time count mode so the following notes are
                                // displayed.
                                GlobalsVars.SetIntRGBImageStatus((int)RGBImageStatusType.RealTimeCountMode);
                            }
                            else if (!GlobalsVars.FakeNoteAutoUploading)
                            {
                                // Skipped while FakeNoteAutoUploading is set, so notes counted
                                // during an automatic upload are neither shown nor stored by this
                                // control.
                                setRealTimeViewData(dmoney);
                            }
                        }
                    }));
                }

                //当计数完毕的时候，获得stop这个标志，进行处理
                if (GlobalStatus.ReadStop)
                {
                    // ReadStop marks the end of a count: the collect/pay toggle is enabled again,
                    // queued blacklist hits are pushed, records and today's total are saved, and
                    // the statistics are woken.
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(
                    () =>
                    {
                        imgServiceType.IsEnabled = true;
                    }));
                    //压假
                    pushDownBlack();

                    // Runs on this worker thread, not the UI thread.
                    GlobalValuesManager.insertMoneyInfoToDB();
                    GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);

                    // Wakes statistical so today's collect and pay sums include the rows just
                    // inserted.
                    StatisticalStart.Set();
                    // Cleared only after the data has been saved and the statistics signalled.
                    GlobalStatus.ReadStop = false;
                }

                //清算期间是否连接的判断

                this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(
                () =>
                {
                    // The upload, RGB and virtual-panel buttons follow Devicestatus on every pass
                    // of the loop.
                    if (GlobalStatus.Devicestatus)
                    {
                        btnFakeNoteUpdate.IsEnabled = true;
                        btnRGBImageUpdate.IsEnabled = true;
                        btnVirtualPanelView.IsEnabled = true;
                    }
                    else
                    {
                        btnFakeNoteUpdate.IsEnabled = false;
                        btnRGBImageUpdate.IsEnabled = false;
                        btnVirtualPanelView.IsEnabled = false;
                    }
                }));
            }
        }

        /// <summary>
        /// Waits for checkFakeNote to queue a record, reads sensor data from the device, attaches
        /// it, and only then adds the record to the money-info and compare lists. If SensorDataOut
        /// returns null the sensor data just read is discarded.
        /// </summary>
        private void getSensorDataThread()
        {
            while (true)
            {
                GetSensorDataEvent.WaitOne();
                // An empty string when the device returns no picture parameters.
                string sensorData = getSensorData();
                MoneyInfoDB db = GlobalsVars.SensorDataOut();
                if (db != null)
                {
                    db.SensorData = sensorData;
                    GlobalsVars.MoneyInfoIn(db);
                    GlobalsVars.AddCompareMoneyInfo(db);
                }
            }
        }

        /// <summary>
        /// 剔除多次读出的情况
        /// </summary>
        private void removeDuplicate()
        {
            // On each wake it works while the compare queue holds at least two batches: the head
            // batch is taken with CompareMoneyInfoOut and compared with the next one seen through
            // CompareMoneyInfoPeek. When they differ, each note of the next batch is passed to
            // setTodayTotal; when equal, that batch adds nothing here.
            while (true)
            {
                RemoveDuplicate.WaitOne();
                // The loop stops with one batch left, which becomes the head compared against the
                // next batch queued.
                while (GlobalsVars.QueueCompareMoneyCount > 1)
                {
                    bool equals = true;
                    // Both batches are copied into new lists before sorting and comparison.
                    List<MoneyInfoDB> moneyInfoDBs1 = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfoOut());
                    List<MoneyInfoDB> moneyInfoDBs2 = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfoPeek());
                    // Batches must match in size and in the business and currency type of their
                    // first note before notes are compared; for example 10 notes against 11 counts
                    // as different without any per-note check.
                    if (moneyInfoDBs1.Count == moneyInfoDBs2.Count && moneyInfoDBs1[0].BusinessType == moneyInfoDBs2[0].BusinessType && moneyInfoDBs1[0].CurrencyType == moneyInfoDBs2[0].CurrencyType)
                    {
                        // Both lists go through the same SortCompareMoney ordering so that index i
                        // is compared with index i.
                        List<MoneyInfoDB> moneyInfos1 = GlobalValuesManager.SortCompareMoney(moneyInfoDBs1);
                        List<MoneyInfoDB> moneyInfos2 = GlobalValuesManager.SortCompareMoney(moneyInfoDBs2);

                        for (int i = 0; i < moneyInfos1.Count; i++)
                        {
                            // Any mismatch in serial number, face value or version at the same
                            // index makes the batches different.
                            if (!moneyInfos1[i].CurrencyNO.Equals(moneyInfos2[i].CurrencyNO) || moneyInfos1[i].CurrencyValue != moneyInfos2[i].CurrencyValue || !moneyInfos1[i].CurrencyVersion.Equals(moneyInfos2[i].CurrencyVersion))
                            {
                                equals = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        equals = false;
                    }

                    if (!equals)
                    {
                        // Each note passes its currency type and value to setTodayTotal, and the
                        // label is refreshed synchronously after every note.
                        foreach (MoneyInfoDB db in moneyInfoDBs2)
                        {
                            GlobalValuesManager.setTodayTotal(db.CurrencyType.ToString(), db.CurrencyValue.ToString());
                            this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                lblToDayTotal.Content = GlobalValuesManager.viewTodayTotal();
                            }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 统计今日实际收付
        /// </summary>
        private void statistical()
        {
            // Both labels show 0 until the first query returns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                lblToDayRealPay.Content = "0";
                lblToDayRealColl.Content = "0";
            }));

            long totalCollection = 0;
            long totalPayment = 0;
            while (true)
            {
                // StatisticalStart starts signalled, so the first pass runs at once; later passes
                // follow ReadStop or a currency change.
                StatisticalStart.WaitOne();

                // LocalCurrency is a 1-based code and the symbol table is 0-based; for example
                // LocalCurrency "2" reads COMMON_CURRENCY_SYMBOL[1].
                string strSymbol = Consts.COMMON_CURRENCY_SYMBOL[int.Parse(GlobalsVars.LocalCurrency) - 1];
                string strColl = strSymbol + "0 ";
                string strPay = strSymbol + "0 ";

                // The date is formatted with the invariant culture so the text stays yyyy-MM-dd
                // under any system locale; the range runs from 00:00:00 to 23:59:59 of the current
                // day.
                var startToday = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + " 00:00:00";
                var endToday = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + " 23:59:59";
                // Business type "1" is what setMoneyInfoDB stores for pay, so this query gives the
                // payment sum.
                var sqlPay = string.Format(ConstsSQL.SQL_SELECT_TODAYREALCOLL, "1", GlobalsVars.LocalCurrency, startToday, endToday);
                try
                {
                    DataSet dset = SQLiteDBManager.Query(sqlPay);
                    if (dset != null)
                    {
                        if (dset.Tables.Count > 0)
                        {
                            if (dset.Tables[0].Rows.Count > 0)
                            {
                                // Only the first row's currencyvalue column is read; a null or
                                // non-numeric value fails TryParse and leaves the symbol followed
                                // by 0.
                                if (long.TryParse(dset.Tables[0].Rows[0]["currencyvalue"].ToString(), out totalPayment))
                                {
                                    strPay = strSymbol + totalPayment.ToString() + " ";
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }

                // Business type "2" is what setMoneyInfoDB stores for collect.
                var sqlColl = string.Format(ConstsSQL.SQL_SELECT_TODAYREALCOLL, "2", GlobalsVars.LocalCurrency, startToday, endToday);
                try
                {
                    DataSet dset = SQLiteDBManager.Query(sqlColl);
                    if (dset != null)
                    {
                        if (dset.Tables.Count > 0)
                        {
                            if (dset.Tables[0].Rows.Count > 0)
                            {
                                if (long.TryParse(dset.Tables[0].Rows[0]["currencyvalue"].ToString(), out totalCollection))
                                {
                                    strColl = strSymbol + totalCollection.ToString() + " ";
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }

                // Queued with BeginInvoke so this worker does not wait for the redraw before
                // blocking on the next signal.
                this.Dispatcher.BeginInvoke(new Action(
                () =>
                {
                    if (strColl != null && strColl != string.Empty)
                    {
                        lblToDayRealColl.Content = strColl;
                    }

                    if (strPay != null && strPay != string.Empty)
                    {
                        lblToDayRealPay.Content = strPay;
                    }
                }));
            }
        }

        /// <summary>
        /// 正常清算的时候，设定假币修改中窗口
        /// </summary>
        /// <param name="dmoney"></param>
        /// <param name="strSensorData"></param>
        private void setUploadFakeNoteInfo(Dmoney dmoney, string strSensorData)
        {
            // Adds one note to the fake-note upload list when upload mode is 1 or auto-upload is
            // on; otherwise does nothing.
            if (GlobalsVars.FakeNoteUploadMode == 1 || GlobalsVars.FakeNoteAutoUpload)
            {
                // Five file names, four .bmp and one .txt, each stamped with the current time to
                // the millisecond.
                string[] strFileName = {"upload_sgbg_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".bmp",
                                          "upload_sghw_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".bmp",
                                          "upload_xgbg_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".bmp",
                                          "upload_xghw_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".bmp",
                                          "upload_sensor_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt"};

                // Auto-upload empties the list first, so it then holds only this note, and keeps
                // the sensor data passed in; manual mode appends and reads fresh sensor data from
                // the device.
                if (GlobalsVars.FakeNoteAutoUpload)
                {
                    GlobalsVars.ClearUploadFakeInfo();
                }
                else
                {
                    strSensorData = getSensorData();
                }

                // Code 0 shows "--"; other codes look up a resource keyed by the code in two-digit
                // hex, for example 10 gives WARINGCODE_0A.
                uint WarningCodeColse = dmoney.CurrencyWaringCode;
                string strWarningCode = WarningCodeColse == 0 ? "--" : ConvertUtils.GetResource("WARINGCODE_" + WarningCodeColse.ToString("X2"));

                // A blacklist hit on a note with no device warning is recorded as the Trend code,
                // with the first blacklist entry's name as its text.
                if (dmoney.listBlackInfo != null && dmoney.listBlackInfo.Count != 0 && dmoney.CurrencyWaringCode == 0)
                {
                    WarningCodeColse = (uint)WarningCodeType.Trend;
                    strWarningCode = dmoney.listBlackInfo[0].BlackName;
                }

                // Without blacklist hits, the KuoYinDianChao warning counts as genuine when
                // DIANCHAOGONGNENG_LEVEL is 0, while the text still shows that warning's resource.
                if (dmoney.listBlackInfo == null || dmoney.listBlackInfo.Count == 0)
                {
                    if (dmoney.CurrencyWaringCode == (int)WarningCodeType.KuoYinDianChao && (System.Convert.ToInt16(DeviceParameter.DIANCHAOGONGNENG_LEVEL) == 0))
                    {
                        WarningCodeColse = 0;
                    }
                }


                // The genuine/fake text follows the adjusted code, not the raw device code.
                string strRealMoney = WarningCodeColse == 0 ? ConvertUtils.GetResource("REALNOTE") : ConvertUtils.GetResource("FAKENOTE");

                // Number is the list size plus one in four digits, so three existing entries give
                // 0004. Date takes the part after the first space of CurrencyCountDate. The upload
                // fields use "2" for collect and "1" for pay, and Y or N from the adjusted code.
                GlobalsVars.AddUploadFakeInfo(
                    new UploadFakeInfo
                    {
                        Number = (GlobalsVars.UploadFakeInfo.Count() + 1).ToString("0000"),
                        Date = dmoney.CurrencyCountDate.Split(' ')[1],
                        CurrencyType = GlobalsVars.CommonCurrency == null ? "--" : GlobalsVars.CommonCurrency[dmoney.CurrencyType].currencyname,
                        CurrencyValue = dmoney.CurrencyValue.ToString(),
                        BusinessType = bolIsCollectMoney ? ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") : ConvertUtils.GetResource("BUSINESSTYPE_PAY"),
                        CurrencyNO = dmoney.CurrencyNO,
                        RealMoney = strRealMoney,
                        WaringCode = strWarningCode,
                        OperatorID = GlobalsVars.LoginInfo.Nickname,
                        FileName = strFileName,
                        UploadFlg = "",
                        SensorData = strSensorData,

                        CurrencyTypeUpload = dmoney.CurrencyType.ToString(),
                        BusinessTypeUpload = bolIsCollectMoney ? "2" : "1",
                        RealMoneyUpload = WarningCodeColse == 0 ? "Y" : "N",
                        WaringCodeUpload = WarningCodeColse.ToString()
                    }
                );

                // Manual mode 1 moves to 2 after one note, so later notes no longer match the
                // mode-1 checks here or in checkFakeNote.
                if (GlobalsVars.FakeNoteUploadMode == 1 && !GlobalsVars.FakeNoteAutoUpload)
                {
                    GlobalsVars.SetFakeNoteUploadMode(2);
                }
            }
        }

        /// <summary>
        /// 获取Sensor数据
        /// </summary>
        /// <returns></returns>
        private string getSensorData()
        {
            // Returns the device's picture parameters serialised as JSON, or an empty string when
            // GetPicParam returns null or an empty list.
            string strGetPicParam = "";

            List<GetPicParanValue> listPicParan = USBInterface.GetPicParam();
            if (listPicParan != null && listPicParan.Count != 0)
            {
                strGetPicParam = JSONSerializer.stringify(listPicParan);
            }

            return strGetPicParam;
        }

        /// <summary>
        /// 日结模式的时候设定数据
        /// </summary>
        /// <param name="dmoney"></param>
        private void setClosingCountInfo(Dmoney dmoney)
        {
            // Follows the same warning-text rules as setRealTimeViewData, except that
            // KuoYinDianChao is not turned into genuine here.
            uint warningCode = dmoney.CurrencyWaringCode;
            string strWarningCode = warningCode == 0 ? "--" : ConvertUtils.GetResource("WARINGCODE_" + warningCode.ToString("X2"));

            // A blacklist hit on an otherwise normal note gets code 255, so RealMoney shows the
            // fake text, and the first blacklist name becomes the warning text.
            if (dmoney.listBlackInfo != null && dmoney.listBlackInfo.Count != 0 && dmoney.CurrencyWaringCode == (int)WarningCodeType.Normal)
            {
                //黑名单这里设为255
                warningCode = 255;
                strWarningCode = dmoney.listBlackInfo[0].BlackName;
            }

            // Number is fixed at 0000, and Date and Time are the first two space-separated parts
            // of CurrencyCountDate, so that value needs at least one space.
            GlobalsVars.ClosingMoneyInfoIn(
                new MoneyInfo
                {
                    Number = "0000",
                    Date = dmoney.CurrencyCountDate.Split(' ')[0],
                    Time = dmoney.CurrencyCountDate.Split(' ')[1],
                    DateTime = dmoney.CurrencyCountDate,
                    CurrencyType = GlobalsVars.CommonCurrency == null ? "--" : GlobalsVars.CommonCurrency[dmoney.CurrencyType].currencyname,
                    CurrencyValue = dmoney.CurrencyValue.ToString(),
                    BusinessType = bolIsCollectMoney ? ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") : ConvertUtils.GetResource("BUSINESSTYPE_PAY"),
                    CurrencyNO = dmoney.CurrencyNO,
                    RealMoney = warningCode == 0 ? ConvertUtils.GetResource("REALNOTE") : ConvertUtils.GetResource("FAKENOTE"),
                    WaringCode = strWarningCode,
                    OperatorID = GlobalsVars.LoginInfo.Nickname
                }
            );
        }

        /// <summary>
        /// 切换到实时显示画面
        /// </summary>
        private void changeToRealTimeView()
        {
            // Selects the first tab of the main window and clears ChangeTabIsEnable; when no
            // MainWindow was found, nothing happens and the flag stays set.
            if (findedWin != null)
            {
                ((TabItem)findedWin.calmenexTabControl.Items[0]).IsSelected = true;
                GlobalsVars.SetChangeTabIsEnable(false);
            }
        }

        /// <summary>
        /// 联机模式的时候设定数据
        /// </summary>
        /// <param name="dmoney"></param>

        private void setRealTimeViewData(Dmoney dmoney)
        {
            // A null note is ignored without touching the display.
            if (dmoney == null)
            {
                return;
            }
            // These defaults are what appointNumber mode shows, since that branch does not
            // evaluate any warning.
            uint warningCode = 0;
            string strWarningCode = "--";
            string strRealMoney = "--";
            string UploadType = "--";
            List<MoneyInfoDB> moneyInfoDBs;

            // Serial number 1 marks the first note of a new count, so the previous batch is
            // finished and the display reset before this note is shown.
            if (dmoney.CurrencySerialNumber.ToString() == "1")
            {
                // The previous batch's compare list is queued for removeDuplicate only when
                // duplicate removal is "Y"; the list is cleared either way.
                if (GlobalsVars.CompareMoneyInfo != null && GlobalsVars.CompareMoneyInfo.Count > 0)
                {
                    if ("Y" == GlobalsVars.getSysParameter(SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE))
                    {
                        // Copied so that clearing CompareMoneyInfo just below does not empty the
                        // batch that was queued.
                        moneyInfoDBs = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfo);
                        GlobalsVars.CompareMoneyInfoIn(moneyInfoDBs);
                        RemoveDuplicate.Set();
                    }
                    GlobalsVars.ClearCompareMoneyInfo();
                }

                // The collect/pay toggle is locked while counting; getRealViewData enables it
                // again when ReadStop is seen.
                imgServiceType.IsEnabled = false;

                //遇到假币时弹出假币窗口，直接把假币窗口关闭
                if (GlobalsVars.FakeNoteWaringWindowOpend && !GlobalsVars.FakeNoteAutoUploading)
                {
                    GlobalsVars.SetFakeNoteWaringWindowOpend(false);
                    if (fakeview != null)
                    {
                        fakeview.Hide();
                    }
                }

                // The fake-note list is emptied even when the window stays open.
                if (fakeview != null)
                {
                    fakeview.FakeNoteView.Items.Clear();
                }

                // A note with currency type 0 keeps the previous currency for the exchange labels.
                if (dmoney.CurrencyType != 0)
                {
                    intNowCurrency = dmoney.CurrencyType;
                }
                // For counter type A this also raises the batch number by one, before the date
                // check below, which can set it back to 0 on a new day.
                clearNowCurrencyInfo();
                GlobalsVars.ClearWaringFakeInfo();

                // Compared in yyyy-MM-dd with ClientOpendDate; on a new day the old day's total is
                // saved, today's is loaded, the batch number is set to 0 and the open date moves
                // to today.
                string strDay = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                if (strDay != GlobalsVars.ClientOpendDate)
                {
                    GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);
                    GlobalValuesManager.getTodayTotal();

                    //跨日之后进行data的清零
                    GlobalsVars.SetCurrencyCountBatchNo(0);
                    GlobalsVars.SetClientOpendDate(strDay);
                }

                if (findedWin != null)
                {
                    //notifyIcon闪烁恢复
                    if (findedWin.isShake)
                    {
                        // Stops the tray icon blink started by checkFakeNote and restores the
                        // executable's own icon.
                        findedWin.notifyIconShake.Stop();
                        findedWin.notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
                        findedWin.isShake = false;
                    }
                }
            }

            // The device level is parsed as a short wherever it is used; it chooses between the
            // appointNumber display and normal warning handling.
            string deviceLevel = DeviceParameter.DIANCHAOGONGNENG_LEVEL;

            // In appointNumber mode only the serial number is shown; no warning, face-value tally,
            // amount or today's total is processed.
            if (System.Convert.ToInt16(deviceLevel) == (int)DeviceLevelType.appointNumber)
            {
                // Example: serial 37 becomes 0037, and its digits from left to right go to
                // imgMoneyNumber4 down to imgMoneyNumber1.
                string strNumber = dmoney.CurrencySerialNumber.ToString("0000");
                imgMoneyNumber4.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strNumber.Substring(0, 1))], UriKind.RelativeOrAbsolute));
                imgMoneyNumber3.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strNumber.Substring(1, 1))], UriKind.RelativeOrAbsolute));
                imgMoneyNumber2.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strNumber.Substring(2, 1))], UriKind.RelativeOrAbsolute));
                imgMoneyNumber1.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strNumber.Substring(3, 1))], UriKind.RelativeOrAbsolute));

                strRealMoney = "--";
                strWarningCode = "--";
                UploadType = "--";
            }
            else
            {
                // Same warning rules as setClosingCountInfo, plus the KuoYinDianChao case below.
                warningCode = dmoney.CurrencyWaringCode;
                strWarningCode = warningCode == 0 ? "--" : ConvertUtils.GetResource("WARINGCODE_" + warningCode.ToString("X2"));
                if (dmoney.listBlackInfo != null && dmoney.listBlackInfo.Count != 0 && dmoney.CurrencyWaringCode == (int)WarningCodeType.Normal)
                {
                    //黑名单这里设为255
                    warningCode = 255;
                    strWarningCode = dmoney.listBlackInfo[0].BlackName;
                }

                if (dmoney.listBlackInfo == null || dmoney.listBlackInfo.Count == 0)
                {
                    // At the normal device level, KuoYinDianChao without blacklist hits is
                    // displayed as genuine.
                    if (dmoney.CurrencyWaringCode == (int)WarningCodeType.KuoYinDianChao && (System.Convert.ToInt16(deviceLevel) == (int)DeviceLevelType.normal))
                    {
                        warningCode = 0;
                    }
                }
                // checkFakeNote receives the raw note rather than the adjusted warningCode and
                // applies its own rules.
                checkFakeNote(dmoney, deviceLevel);
                strRealMoney = warningCode == 0 ? ConvertUtils.GetResource("REALNOTE") : ConvertUtils.GetResource("FAKENOTE");
                // CommonCurrency is indexed by the currency type; a null table shows "--".
                UploadType = GlobalsVars.CommonCurrency == null ? "--" : GlobalsVars.CommonCurrency[dmoney.CurrencyType].currencyname;
            }
            MoneyInfo object1 = new MoneyInfo()
           {
               Number = dmoney.CurrencySerialNumber.ToString("0000"),
               Date = dmoney.CurrencyCountDate.Split(' ')[0],
               Time = dmoney.CurrencyCountDate.Split(' ')[1],
               DateTime = dmoney.CurrencyCountDate,
               CurrencyType = UploadType,
               CurrencyValue = dmoney.CurrencyValue.ToString(),
               BusinessType = bolIsCollectMoney ? ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") : ConvertUtils.GetResource("BUSINESSTYPE_PAY"),
               CurrencyNO = dmoney.CurrencyNO,
               RealMoney = strRealMoney,
               WaringCode = strWarningCode,                
               OperatorID = GlobalsVars.LoginInfo.Nickname
           };
            // Each note is appended and scrolled into view, and export is enabled once a row
            // exists.
            listViewMoney.Items.Add(object1);
            listViewMoney.ScrollIntoView(object1);
            btnFakeNoteExport.IsEnabled = true;

            if (System.Convert.ToInt16(deviceLevel) == (int)DeviceLevelType.appointNumber)
            {
                //typebase后设定编号钞
            }
            else
            {
                // Notes with any non-zero adjusted code, including blacklist code 255, only update
                // the note count; they are neither tallied by face value nor added to the amount.
                if (warningCode != 0)
                {
                    viewCurrencyTotalNumber(dmoney.CurrencySerialNumber);
                }
                else
                {
                    // Face value 0 is never added as a new key, so it does not appear in the
                    // breakdown.
                    if (!htFaceValue.ContainsKey(dmoney.CurrencyValue))
                    {
                        if (dmoney.CurrencyValue != 0)
                        {
                            htFaceValue.Add(dmoney.CurrencyValue, 1);
                        }
                    }
                    else
                    {
                        htFaceValue[dmoney.CurrencyValue] = (int)htFaceValue[dmoney.CurrencyValue] + 1;
                    }

                    // Same two-line breakdown layout as in UsbServer_BtypeCount.
                    ArrayList listKey = new ArrayList(htFaceValue.Keys);
                    listKey.Sort();

                    string strFaceValue = "";
                    string strFaceValueAdd = "";
                    bool isTwo = false;

                    for (int i = listKey.Count - 1; i >= 0; i--)
                    {
                        if (isTwo)
                        {
                            strFaceValueAdd += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], htFaceValue[listKey[i]], " ");
                        }
                        else
                        {
                            string strValue = strFaceValue + string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], htFaceValue[listKey[i]], " ");
                            //对单位进一步优化后英文长度是56，所以此处也手动设成56
                            if (ConvertUtils.GetStrLength(strValue) >= 56)
                            {
                                isTwo = true;
                                strFaceValueAdd += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], htFaceValue[listKey[i]], " ");
                            }
                            else
                            {
                                strFaceValue += string.Format(ConvertUtils.GetResource("REALTIMEVIEW_COUNT"), listKey[i], htFaceValue[listKey[i]], " ");
                            }
                        }
                    }

                    lblNowMoney.Content = strFaceValue;
                    lblNowMoneyAdd.Content = strFaceValueAdd;

                    // Notes with currency type 0 are tallied by face value but add nothing to the
                    // amount, count or today's total.
                    if (dmoney.CurrencyType != 0)
                    {
                        viewCurrencyAmount(dmoney.CurrencyType.ToString(), dmoney.CurrencyValue.ToString());
                        viewCurrencyTotalNumber(dmoney.CurrencySerialNumber);
                        viewExchangeInfo(intNowCurrency.ToString());

                        // Today's total is updated here only when the compare queue is empty or
                        // duplicate removal is "N"; otherwise removeDuplicate passes the notes of
                        // differing batches to setTodayTotal.
                        if (GlobalsVars.QueueCompareMoneyCount == 0 || "N".Equals(GlobalsVars.getSysParameter(SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE)))
                        {
                            GlobalValuesManager.setTodayTotal(dmoney.CurrencyType.ToString(), dmoney.CurrencyValue.ToString());
                            lblToDayTotal.Content = GlobalValuesManager.viewTodayTotal();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查假币信息
        /// </summary>
        /// <param name="money"></param>
        /// <param name="strMode"></param>
        private void checkFakeNote(Dmoney money, string strMode)
        {
            // Stays empty in this method; records queued with SensorDataIn get their sensor data
            // later from getSensorDataThread.
            string strSensorData = "";

            // intAlarmId stays 0 for a genuine note without blacklist hits, which keeps the
            // warning window closed at the end.
            int intAlarmId = 0;
            string strWaringCD = "0";
            WaringFakeInfo i = null;

            // A device warning without blacklist hits adds one warning entry with alarm type 4 and
            // alarm ID 1.
            if (money.CurrencyWaringCode != (uint)WarningCodeType.Normal)
            {
                if (money.listBlackInfo == null || money.listBlackInfo.Count == 0)
                {
                    i = new WaringFakeInfo
                    {
                        Number = "0000",
                        AlarmName = ConvertUtils.GetResource("WARINGCODE_" + money.CurrencyWaringCode.ToString("X2")),
                        CurrencyNO = money.CurrencyNO,
                        AlarmType = "4",
                        AlarmID = "1",
                        selfBlackList = money.selfBlackList,
                    };
                    i.AutoUpload = (money.CurrencyWaringCode != (uint)WarningCodeType.Normal) ? true : false;

                    intAlarmId = 1;
                    strWaringCD = money.CurrencyWaringCode.ToString();

                    GlobalsVars.WaringFakeInfoIn(
                        i
                    );

                    MoneyInfoDB MoneyInfo = setMoneyInfoDB(money, intAlarmId, strWaringCD, strSensorData);

                    // KuoYinDianChao at the normal level is stored at once with RealMoney "0";
                    // other warnings go to the sensor queue and getSensorDataThread stores them
                    // once sensor data is attached.
                    if (Convert.ToInt16(strMode) == (int)DeviceLevelType.normal && money.CurrencyWaringCode == (int)WarningCodeType.KuoYinDianChao)
                    {
                        MoneyInfo.RealMoney = "0";
                        GlobalsVars.MoneyInfoIn(MoneyInfo);
                        GlobalsVars.AddCompareMoneyInfo(MoneyInfo);
                    }
                    else
                    {
                        GlobalsVars.SensorDataIn(MoneyInfo);
                        GetSensorDataEvent.Set();
                    }
                }
            }

            // Any device warning turns auto-upload on when upload mode is 0 and records the note
            // for upload; a normal note is recorded only in manual mode 1 and turns auto-upload
            // off.
            if (money.CurrencyWaringCode != (uint)WarningCodeType.Normal)
            {
                if (GlobalsVars.FakeNoteUploadMode == 0)
                {
                    GlobalsVars.SetFakeNoteAutoUpload(true);
                }

                setUploadFakeNoteInfo(money, strSensorData);
            }
            else
            {
                //假币编辑
                if (GlobalsVars.FakeNoteUploadMode == 1)
                {
                    setUploadFakeNoteInfo(money, strSensorData);
                }
                GlobalsVars.SetFakeNoteAutoUpload(false);
            }

            //趋势黑
            if (money.listBlackInfo != null && money.listBlackInfo.Count != 0)
            {
                // Each blacklist hit adds its own warning entry and a stored record with RealMoney
                // "1" and its BlackId as alarm ID. The last hit's entry stays in i for the
                // push-down list below.
                foreach (BlackInfo alarmInfo in money.listBlackInfo)
                {
                    i = new WaringFakeInfo
                    {
                        Number = "0000",
                        AlarmName = alarmInfo.BlackName,
                        CurrencyNO = alarmInfo.BlackNumber,
                        AlarmType = alarmInfo.BlackType,
                        AlarmID = alarmInfo.BlackId,
                        selfBlackList = money.selfBlackList,
                        AutoUpload = (money.CurrencyWaringCode != (uint)WarningCodeType.Normal) ? true : false
                    };
                    // TryParse writes intAlarmId; the conditional keeps that value on success and
                    // uses 0 for a non-numeric BlackId.
                    intAlarmId = Int32.TryParse(alarmInfo.BlackId, out intAlarmId) ? intAlarmId : 0;
                    strWaringCD = "1";

                    GlobalsVars.WaringFakeInfoIn(
                        i
                    );

                    MoneyInfoDB MoneyInfo = setMoneyInfoDB(money, intAlarmId, strWaringCD, strSensorData);
                    GlobalsVars.MoneyInfoIn(MoneyInfo);
                    GlobalsVars.AddCompareMoneyInfo(MoneyInfo);
                }
            }

            //假币窗口处理
            if (money.CurrencyWaringCode.ToString() == "0")
            {
                MoneyInfoDB MoneyInfo = null;
                if (money.listBlackInfo != null && money.listBlackInfo.Count != 0)
                {
                    //黑名单
                    GlobalsVars.AddPushDownFakeInfo(
                        i
                    );

                    // The blink starts once, and setRealTimeViewData stops it when the next count
                    // begins.
                    if (findedWin != null && findedWin.Visibility == Visibility.Hidden && !findedWin.isShake)
                    {
                        //开始闪烁
                        findedWin.notifyIconShake.Start();
                        findedWin.isShake = true;
                    }
                }
                else
                {
                    MoneyInfo = setMoneyInfoDB(money, intAlarmId, strWaringCD, strSensorData);
                    GlobalsVars.MoneyInfoIn(MoneyInfo);
                    GlobalsVars.AddCompareMoneyInfo(MoneyInfo);
                }
            }

            // The warning window opens only when the main window is visible, an alarm ID was set,
            // no warning window is already open and upload mode is 0.
            if (findedWin.Visibility == Visibility.Visible && intAlarmId != 0 && !GlobalsVars.FakeNoteWaringWindowOpend && GlobalsVars.FakeNoteUploadMode == 0)
            {
                // The flag is set before the dispatch is queued, so later notes of the same count
                // do not queue a second window.
                GlobalsVars.SetFakeNoteWaringWindowOpend(true);
                this.Dispatcher.BeginInvoke(new Action(delegate()
                    {
                        if (fakeview == null)
                        {
                            fakeview = new FakeNoteViewWindow();
                        }

                        fakeview.SetWindowPosition(MainWindow.dblTop, MainWindow.dblLeft);
                        // Open warning and information message boxes are closed before the modal
                        // window appears.
                        closeMessageBox();
                        // ShowDialog blocks inside this dispatcher callback until the window
                        // closes.
                        fakeview.ShowDialog();
                    }
                ));
            }
        }

        /// <summary>
        /// 关闭二次确认框
        /// </summary>
        public void closeMessageBox()
        {
            // Finds a window titled with the localised warning title and then one with the
            // information title, and posts WM_CLOSE to each found; FindWindow returns one match
            // per title.
            IntPtr intptrMsgBox = FindWindow(null, ConvertUtils.GetResource("TITLE_WARING"));//MessageBox.Show的标题
            if (intptrMsgBox != IntPtr.Zero)
            {
                PostMessage(intptrMsgBox, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }

            IntPtr intptrMsgBox2 = FindWindow(null, ConvertUtils.GetResource("TITLE_INFORMATION"));
            if (intptrMsgBox2 != IntPtr.Zero)
            {
                PostMessage(intptrMsgBox2, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// 纸币信息数据对象设定
        /// </summary>
        /// <param name="money"></param>
        /// <param name="intAlarmId"></param>
        /// <param name="strWaringCD"></param>
        /// <param name="strSensorData"></param>
        /// <returns></returns>
        private MoneyInfoDB setMoneyInfoDB(Dmoney money, int intAlarmId, string strWaringCD, string strSensorData)
        {
            // Builds one database record for a note; BatchNo, BusinessType and OperatorID are read
            // at call time, and UploadFlg starts as "N".
            MoneyInfoDB moneyInfo = new MoneyInfoDB()
            {
                AlarmId = intAlarmId,
                BatchNo = GlobalsVars.CurrencyCountBatchNo,
                BusinessType = bolIsCollectMoney ? "2" : "1",
                CurrencyNO = money.CurrencyNO,
                CurrencyType = money.CurrencyType,
                CurrencyValue = money.CurrencyValue,
                CurrencyVersion = money.CurrencyVersion,
                Date = money.CurrencyCountDate,
                MachineId = DeviceMess.DSerial,
                OperatorID = GlobalsVars.LoginInfo.Operatorid,
                RealMoney = strWaringCD,
                SensorData = strSensorData,
                UploadFlg = "N"
            };
            return moneyInfo;
        }

        /// <summary>
        /// 压假币
        /// </summary>
        private void pushDownBlack()
        {
            // Sends the selfBlackList values of at most the first 50 queued entries, clears the
            // whole queue, then signals the device and beeps if OPEN_ALARM_SOUND is "Y"; with 70
            // entries, 50 are sent and all 70 cleared.
            List<WaringFakeInfo> fakeInfoList = GlobalsVars.PushDownFakeInfo;

            List<string> fakeInfoPushList = new List<string>();

            // A null or empty queue does nothing, so there is no tip or beep.
            if (fakeInfoList != null && fakeInfoList.Count() != 0)
            {
                int sizeOfFakeInfoList = fakeInfoList.Count;
                for (int i = 0; i < (sizeOfFakeInfoList > 50 ? 50 : sizeOfFakeInfoList); i++)
                {
                    fakeInfoPushList.Add(fakeInfoList[i].selfBlackList);
                }

                CommonFunction.UpdateTrendBlackList(false, fakeInfoPushList);


                GlobalsVars.ClearPushDownFakeInfo();

                USBInterface.fakeNoteTip();
                if ("Y" == GlobalsVars.getSysParameter(SysParametersType.OPEN_ALARM_SOUND))
                {
                    USBInterface.beep();
                }
            }
        }

        /// <summary>
        /// 清除当前统计的合计信息
        /// </summary>
        private void clearNowCurrencyInfo()
        {
            // Resets the per-batch tally, breakdown labels, amount, count, exchange labels and
            // note list.
            htFaceValue.Clear();
            lblNowMoney.Content = "";
            lblNowMoneyAdd.Content = "";
            intNowTotal = 0;
            // intNowTotal is zeroed first, so adding "0" leaves the total at 0 while the mark is
            // redrawn for the global currency type.
            viewCurrencyAmount(GlobalStatus.getCurrencyType.ToString(), "0");
            viewCurrencyTotalNumber(0);
            viewExchangeInfo(intNowCurrency.ToString());

            // Export is disabled only when rows were actually removed.
            if (listViewMoney.Items.Count != 0)
            {
                listViewMoney.Items.Clear();
                btnFakeNoteExport.IsEnabled = false;
            }

            // Counter type A starts a new batch number on every reset.
            if (GlobalStatus.CounterType == "A")
            {
                GlobalsVars.SetCurrencyCountBatchNo(GlobalsVars.CurrencyCountBatchNo + 1);
            }
        }

        /// <summary>
        /// 显示金额标记、总计金额
        /// </summary>
        /// <param name="strNowCurrency"></param>
        private void viewCurrencyAmount(string strNowCurrency, string strNowTotal)
        {
            // Currencies outside 1 to 11 show the mark of currency 1. The table index is intNow
            // minus 1, e.g. 11 reads entry 10.
            int intNow = Convert.ToInt32(strNowCurrency);
            if (intNow < 1 || intNow > 11)
            {
                intNow = 1;
            }
            imgMoneyMark.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_MONEYMARK[intNow - 1], UriKind.RelativeOrAbsolute));

            //总额从切换货币为0開始合計
            intNowTotal = intNowTotal + Convert.ToInt32(strNowTotal);

            // Padded to seven digits, for example 12345 becomes 0012345; each digit picks an image
            // from REALTIMEVIEW_NUMBER_PICTURE, from imgTotalMoney7 on the left to imgTotalMoney1.
            string strMoneyTemp = intNowTotal.ToString("0000000");
            imgTotalMoney7.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(0, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney6.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(1, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney5.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(2, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney4.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(3, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney3.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(4, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney2.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(5, 1))], UriKind.RelativeOrAbsolute));
            imgTotalMoney1.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(6, 1))], UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// 显示张数
        /// </summary>
        /// <param name="intFaceVauleCount"></param>
        private void viewCurrencyTotalNumber(int intFaceVauleCount)
        {
            // Padded to four digits, for example 7 becomes 0007, and drawn from imgMoneyNumber4 on
            // the left to imgMoneyNumber1.
            string strMoneyTemp = intFaceVauleCount.ToString("0000");
            imgMoneyNumber4.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(0, 1))], UriKind.RelativeOrAbsolute));
            imgMoneyNumber3.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(1, 1))], UriKind.RelativeOrAbsolute));
            imgMoneyNumber2.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(2, 1))], UriKind.RelativeOrAbsolute));
            imgMoneyNumber1.Source = new BitmapImage(new Uri("/syririo;component/resources/images/realtimeview/" + Consts.REALTIMEVIEW_NUMBER_PICTURE[Convert.ToInt32(strMoneyTemp.Substring(3, 1))], UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// 统一显示汇率
        /// </summary>
        /// <param name="strCurrencyType"></param>
        private void viewExchangeInfo(string strCurrencyType)
        {
            //将8个label信息设定为空
            List<Label> listLabel = new List<Label> { lblExchangeTitle1, lblExchange1, lblExchangeTitle2, lblExchange2, lblExchangeTitle3, lblExchange3, lblExchangeTitle4, lblExchange4 };
            // All eight labels are blanked first so stale rates vanish when fewer pairs match.
            for (int i = 0; i < 8; i++)
            {
                listLabel[i].Content = "";
            }

            //赋值
            if (GlobalsVars.CurrencyInfoList != null && GlobalsVars.ExchangeRateList != null)
            {
                // Labels fill in pairs of title and amount; intCount stops new pairs at 8, so at
                // most four rates are shown.
                int intCount = 0;
                foreach (CurrencyInfo currencyinfo in GlobalsVars.CurrencyInfoList)
                {
                    // Only often-used currencies other than the source are listed, and each also
                    // needs a rate entry from the source to it.
                    if (strCurrencyType != currencyinfo.currencytype && currencyinfo.oftenusedflag == "Y")
                    {
                        foreach (Common.DataBean.ExchangeRate exchangeRate in GlobalsVars.ExchangeRateList)
                        {
                            if (intCount < 8 && exchangeRate.currencytype == strCurrencyType && exchangeRate.tocurrencytype == currencyinfo.currencytype)
                            {
                                // With the zh-CN language the title is name/code; other languages
                                // show the code only.
                                if (GlobalsVars.Langcd == "zh-CN")
                                {
                                    listLabel[intCount++].Content = currencyinfo.currencyname + "/" + currencyinfo.currencycd;
                                }
                                else
                                {
                                    listLabel[intCount++].Content = currencyinfo.currencycd;
                                }
                                // The amount is rate times intNowTotal divided by
                                // EXCHANGERATE_RATEBASE, formatted with one decimal place.
                                listLabel[intCount++].Content = currencyinfo.currencysymbol + string.Format("{0:N1}", (exchangeRate.rate * intNowTotal / Consts.EXCHANGERATE_RATEBASE));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 统一显示货币代码和符号
        /// </summary>
        private void setExchangeRate()
        {
            //将8个label信息设定为空
            List<Label> listLabel = new List<Label> { lblExchangeTitle1, lblExchange1, lblExchangeTitle2, lblExchange2, lblExchangeTitle3, lblExchange3, lblExchangeTitle4, lblExchange4 };

            //赋值
            int intCount = 0;
            // Initial labels against LocalCurrency with an amount of 0, always as name/code
            // regardless of the language.
            if (GlobalsVars.CurrencyInfoList != null && GlobalsVars.CurrencyInfoList.Count != 0)
            {
                foreach (CurrencyInfo currencyinfo in GlobalsVars.CurrencyInfoList)
                {
                    if (GlobalsVars.LocalCurrency != currencyinfo.currencytype && currencyinfo.oftenusedflag == "Y")
                    {
                        listLabel[intCount++].Content = currencyinfo.currencyname + "/" + currencyinfo.currencycd;
                        listLabel[intCount++].Content = currencyinfo.currencysymbol + "0";
                    }
                    // Checked after each pair, so at most four currencies are listed.
                    if (intCount == 8)
                        break;
                }
            }
        }

        /// <summary>
        /// 点击导出按钮时，相应事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FakeNote_Export_Click(object sender, RoutedEventArgs e)
        {
            // Exports the rows now in listViewMoney as CSV: a header from the column titles, then
            // one line per row; failures are logged, not shown.
            log.Info("导出实时显示信息开始！");
            try
            {
                // An empty list shows a no-data message and writes no file.
                if (listViewMoney.Items.Count == 0)
                {
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_NODATA"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                StringBuilder strMoneyInfo = new StringBuilder();
                List<string> values = new List<string>();
                string fileExtension = "CSV";

                //  第一行列名
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_NUMBER.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_DATE.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYTYPE.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYVALUE.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_BUSINESSTYPE.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYNO.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_REALMONEY.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_WARINGTYPE.Header.ToString(), fileExtension));
                values.Add(ExportDataToExcel.Format(REALTIMEVIEW_OPERATORID.Header.ToString(), fileExtension));
                ExportDataToExcel.BuilderStringOfRow(strMoneyInfo, values, fileExtension);

                foreach (MoneyInfo db in listViewMoney.Items)
                {
                    values.Clear();
                    values.Add(ExportDataToExcel.Format(db.Number, fileExtension));
                    // The date column exports DateTime, the full timestamp, rather than the
                    // separate date and time parts.
                    values.Add(ExportDataToExcel.Format(db.DateTime, fileExtension));
                    values.Add(ExportDataToExcel.Format(db.CurrencyType, fileExtension));
                    values.Add(ExportDataToExcel.Format(db.CurrencyValue.ToString(), fileExtension));
                    values.Add(ExportDataToExcel.Format(db.BusinessType, fileExtension));
                    values.Add(ExportDataToExcel.Format(db.CurrencyNO, fileExtension));
                    values.Add(ExportDataToExcel.Format(db.RealMoney, fileExtension));
                    values.Add(ExportDataToExcel.Format(db.WaringCode.ToString(), fileExtension));
                    values.Add(ExportDataToExcel.Format(db.OperatorID.ToString(), fileExtension));

                    ExportDataToExcel.BuilderStringOfRow(strMoneyInfo, values, fileExtension);
                }

                // The report name is taken from the REPORT_REALTIMECOUNT resource.
                ExportDataToExcel.ExportToCsv(strMoneyInfo.ToString(), ConvertUtils.GetResource("REPORT_REALTIMECOUNT"));

            }
            catch (Exception ex)
            {
                log.Error("导出实时显示信息失败！", ex);
            }

            log.Info("导出实时显示信息结束！");
        }

        /// <summary>
        /// 假币查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FakeNote_Search_Click(object sender, RoutedEventArgs e)
        {
            // Available only for counter type "A"; other types get a not-supported message.
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            FakeNoteSearchWindow fnSearchWindow = new FakeNoteSearchWindow(MainWindow.dblTop, MainWindow.dblLeft);

            fnSearchWindow.ShowDialog();
        }

        /// <summary>
        /// 假币发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FakeNote_Upload_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The upload list is cleared and auto-upload turned off before the manual input window
            // opens.
            GlobalsVars.ClearUploadFakeInfo();
            GlobalsVars.SetFakeNoteAutoUpload(false);
            FakeNoteInputWindow fnWindow = new FakeNoteInputWindow(MainWindow.dblTop, MainWindow.dblLeft);
            fnWindow.ShowDialog();
        }

        /// <summary>
        /// RGB发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RGBImage_Upload_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // inRGBmode(true) must succeed before the RGB view opens; otherwise a busy warning is
            // shown.
            if (USBInterface.inRGBmode(true))
            {
                RGBImageView fnWindow = new RGBImageView(MainWindow.dblTop, MainWindow.dblLeft);
                fnWindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// 收付类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgServiceType_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Ignored while the image is disabled, which setRealTimeViewData does at the start of
            // a count.
            if (imgServiceType.IsEnabled)
            {
                //改变收付
                if (!bolIsCollectMoney)
                {
                    bolIsCollectMoney = true;
                    imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                    lblServiceTypeCol.Visibility = System.Windows.Visibility.Visible;
                    lblServiceTypePay.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (bolIsCollectMoney)
                {
                    bolIsCollectMoney = false;
                    imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                    lblServiceTypeCol.Visibility = System.Windows.Visibility.Hidden;
                    lblServiceTypePay.Visibility = System.Windows.Visibility.Visible;
                }
                // The device is told to change its business type after the local flag and icon
                // have changed.
                USBInterface.changeBusynessType();
            }
        }

        private void currencyTypeEvent(int type)
        {
            // intNowCurrency takes any value, but the local currency, labels and statistics change
            // only for types 1 to 11.
            intNowCurrency = (uint)type;
            if (type > 0 && type < 12)
            {
                // CommonCurrency is indexed by the type, and its code forms the mark image name
                // ico_Money_{code}.png; a null table gives an empty code.
                string sType = GlobalsVars.CommonCurrency == null ? string.Empty : GlobalsVars.CommonCurrency[type].currencycd;
                GlobalsVars.SetLocalCurrency(System.Convert.ToString(type));
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    lblToDayTotal.Content = GlobalValuesManager.viewTodayTotal();
                    imgMoneyMark.Source = new BitmapImage(new Uri(string.Format("/syririo;component/Resources/Images/RealTimeView/ico_Money_{0}.png", sType), UriKind.RelativeOrAbsolute));

                    // Wakes statistical to requery for the new local currency.
                    StatisticalStart.Set();
                }));
            }
        }

        /// <summary>
        /// 虚拟面板首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VirtualPanelOpenOrClose_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
           
            // Toggles the panel: a hidden panel is placed at the main window position and shown,
            // any other state hides it.
            if (vpw.Visibility == Visibility.Hidden)
            {
                vpw.SetWindowPosition(MainWindow.dblTop, MainWindow.dblLeft);
                vpw.Show();
            }
            else
            {
                vpw.Hide();
            }
        }

        /// <summary>
        /// Same reset as clearNowCurrencyInfo but without raising the batch number.
        /// </summary>
        public void clearAllInfoByTellerChg()
        {
            htFaceValue.Clear();
            lblNowMoney.Content = "";
            lblNowMoneyAdd.Content = "";
            intNowTotal = 0;
            viewCurrencyAmount(GlobalStatus.getCurrencyType.ToString(), "0");
            viewCurrencyTotalNumber(0);
            viewExchangeInfo(intNowCurrency.ToString());

            if (listViewMoney.Items.Count != 0)
            {
                listViewMoney.Items.Clear();
                btnFakeNoteExport.IsEnabled = false;
            }
        }
    }
}
