/*
 * Finds a serial-attached counter by probing ports with a ten-byte request and checking text in
 * its 290-byte reply, and updates its firmware from a hex text file. HeartBeat retries the last
 * known port five times before scanning every port, and records the result in GlobalStatus. update
 * parses the file, takes the same lock, optionally rediscovers the port, then runs handshakes,
 * 512-byte block transfers and a final info block, yielding progress. All state is static: two
 * AutoResetEvents pass replies from DataReceived handlers to the waiting thread, and heartBeatData
 * from the last probe feeds the final block of a normal update.
 */
#region 遗留代码

using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;

namespace EvroRel.ZRBtypeCounter
{
    public class ZRBtypeCounter
    {
        /// <summary>
        /// Serializes HeartBeat and update; update holds it for its whole session, including while
        /// the caller handles each yielded value, so HeartBeat waits until that enumeration ends.
        /// </summary>
        private static object transferLock = new object();
        private static bool isConnected;
        private static string portname;
        /// <summary>
        /// Set by sp_HeartDataReceived after every probe reply, matching or not;
        /// waitForUpdateResult is set by sp_UpdateDataReceived.
        /// </summary>
        private static AutoResetEvent waitForHeartResult = new AutoResetEvent(false);
        private static AutoResetEvent waitForUpdateResult = new AutoResetEvent(false);
        private static byte[] heartBeatData = new byte[290];
        /// <summary>
        /// Progress of the forced-update start sequence: 0 waits for 0xaf, 1 waits for 0xfa, 2
        /// means both arrived.
        /// </summary>
        private static int forceUpdateIndex = 0;
        private static bool isForceUpdateFlg = false;
        /// <summary>
        /// Set true only when DownUpdate has sent every block; every failed step sets it false.
        /// Read through getLastResult after update has been enumerated.
        /// </summary>
        private static bool lastResult = false;
        /// <summary>
        /// Holds the latest chunk read by sp_UpdateDataReceived; each step clears it before
        /// writing, so null after a wait means no reply came.
        /// </summary>
        public static byte[] receivedUpdateData = null;

        private static void findSerialPort()
        {
            string[] portNames = SerialPort.GetPortNames();
            // Ports are tried in reverse of the order GetPortNames returns, stopping at the first
            // one that answers.
            Array.Reverse(portNames);

            foreach (string s in portNames)
            {
                if (isConnected)
                    break;
                VerifyZRCounter(s);
            }

        }

        /// <summary>
        /// Sends ten 0xea bytes and waits up to 2 s; success shows only through the handler setting
        /// isConnected and portname. Errors are logged and an open port is closed in every case.
        /// </summary>
        private static void VerifyZRCounter(string portname)
        {
            SerialPort sp = null;
            try
            {
                sp = new SerialPort(portname);
                sp.BaudRate = 115200;
                sp.Parity = System.IO.Ports.Parity.None;
                sp.ReadTimeout = 100;
                sp.WriteTimeout = 100;
                sp.DataBits = 8;
                sp.StopBits = System.IO.Ports.StopBits.One;
                sp.DataReceived += new SerialDataReceivedEventHandler(sp_HeartDataReceived);

                if (!sp.IsOpen)
                    sp.Open();
                byte[] bs = new byte[10];
                for (int i = 0; i < bs.Length; i++)
                {
                    bs[i] = 0xea;
                }
                // Reset before each probe, so after a silent probe AfterUpdate sees zeros rather
                // than an older reply.
                heartBeatData = new byte[290];
                // DataReceived is raised only once at least 290 bytes are waiting, the full reply
                // the handler parses.
                sp.ReceivedBytesThreshold = 290;
                sp.Write(bs, 0, bs.Length);
                waitForHeartResult.WaitOne(2000);
            }
            catch (Exception e)
            {
                Console.WriteLine("发生串口错误：" + e.StackTrace);
            }
            finally
            {
                if (sp != null && sp.IsOpen)
                    sp.Close();
            }
        }

        public static void HeartBeat()
        {
            lock (transferLock)
            {
                isConnected = false;
                if (portname != null && portname.Length > 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        VerifyZRCounter(portname);
                        if (isConnected)
                            break;
                    }
                }
                if (!isConnected)
                    findSerialPort();
                Common.GlobalStatus.Devicestatus = isConnected;
            }
        }

        private static void sp_HeartDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                SerialPort sp = (SerialPort)sender;
                // Reads every byte waiting; the offsets below count from the first byte read.
                heartBeatData = new byte[sp.BytesToRead];
                sp.Read(heartBeatData, 0, sp.BytesToRead);
                // Bytes 50 to 68 hold a text field checked for either of two marker strings; bytes
                // 0 to 8 give the version and 231 to 259 the serial number.
                string bt = convertByte(heartBeatData, 50, 69).Trim();
                string versionp = convertByte(heartBeatData, 0, 9).Trim();
                if (bt != null && (bt.Contains("五磁") || bt.Contains("三磁")))
                {
                    string dSerial = convertByte(heartBeatData, 231, 260)
                        .Trim().Replace("\uF8F5", string.Empty);
                    if (dSerial.Length == 0)
                        dSerial = "DALTETEC-ZRXXXX(X)";
                    Common.GlobalStatus.ZRBtypeVersion = versionp;
                    Common.DataBeans.DeviceMess.DSerial = dSerial;
                    // Remembering the port lets the next HeartBeat or update try it first.
                    portname = sp.PortName;
                    isConnected = true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("处理中融点验钞机串口数据时发生错误：" + ex.StackTrace);
            }
            finally
            {
                // Always signalled, so a non-matching reply ends the 2 s wait early with
                // isConnected still false.
                waitForHeartResult.Set();
            }
        }

        /// <summary>
        /// Copies bytes from start up to but not including end, clipped to the array length,
        /// decodes them with the default code page and drops trailing NULs; e.g. (231, 260) on a
        /// 290-byte array takes 29 bytes. Null, empty or end before start gives an empty string.
        /// </summary>
        private static string convertByte(byte[] inBytes, int start, int end)
        {
            if (inBytes == null
                || inBytes.Length == 0
                || end < start)
                return string.Empty;
            //处理end
            int length = inBytes.Length < end ? inBytes.Length : end;
            byte[] convertBytes = new byte[length - start];
            //处理bytes
            for (int i = start; i < length; i++)
            {
                convertBytes[i - start] = inBytes[i];
            }

            return Encoding.Default.GetString(convertBytes).TrimEnd(new char[] { '\0' });
        }

        public static bool getLastResult
        {
            get
            {
                return lastResult;
            }
        }

        /// <summary>
        /// 数据返回事件
        /// </summary>
        private static void sp_UpdateDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // In forced mode single-byte reads drive forceUpdateIndex, and only 0xaf followed by
            // 0xfa releases the waiter; another byte in state 1 resets to 0, and single bytes in
            // state 2 signal nothing. Otherwise, including multi-byte reads in forced mode, each
            // read signals at once.
            try
            {
                SerialPort sp = (SerialPort)sender;
                receivedUpdateData = new byte[sp.BytesToRead];
                sp.Read(receivedUpdateData, 0, sp.BytesToRead);
            }
            catch (Exception ex)
            {
                Console.WriteLine("处理中融点验钞机串口数据时发生错误：" + ex.StackTrace);
            }
            finally
            {
                if (isForceUpdateFlg
                    && receivedUpdateData != null
                    && receivedUpdateData.Length == 1)
                {
                    switch (forceUpdateIndex)
                    {
                        case 0:
                            if (receivedUpdateData[0] == 0xaf)
                                forceUpdateIndex = 1;
                            break;
                        case 1:
                            if (receivedUpdateData[0] == 0xfa)
                            {
                                forceUpdateIndex = 2;
                                waitForUpdateResult.Set();
                            }
                            else
                                forceUpdateIndex = 0;
                            break;
                    }

                }
                else
                {
                    waitForUpdateResult.Set();
                }

            }
        }

        /// <summary>
        /// Nothing runs until enumeration starts, and the finally block closes the port when
        /// enumeration ends or the enumerator is disposed. A nonempty forcePort skips discovery and
        /// uses the forced handshake; otherwise the last or newly found port gets the normal one.
        /// Yields block progress, then 100 on success; a failure just ends the sequence, so check
        /// getLastResult afterwards.
        /// </summary>
        public static IEnumerable<int> update(string filepath, string forcePort)
        {
            UInt32 fileTotalLen = 0;
            byte[] totalBuffer = null;
            SerialPort sp = null;
            byte[] fileInfoBuffer = new byte[65535];
            byte[] fileInfo = new byte[512];
            byte[] packedByte = new byte[2];
            int fileInfoLen = 0;
            int fileInfoInfoLen = 0;
            isForceUpdateFlg = false;
            forceUpdateIndex = 0;

            try
            {
                for (int i = 0; i < 65535; i++)
                {
                    fileInfoBuffer[i] = 0;
                    if (i < fileInfo.Length)
                        fileInfo[i] = 0;
                }

                using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    totalBuffer = new byte[fs.Length];
                    fileTotalLen = (UInt32)totalBuffer.Length;
                    fs.Read(totalBuffer, 0, totalBuffer.Length);
                }

                // The file is hex text: each pair of characters becomes one byte, e.g. "3A" gives
                // 0x3a; an odd last character is ignored and a non-hex pair throws. Pairs at
                // character offsets 0x160 up to 0x302 (209 bytes) go to fileInfo for AfterUpdate,
                // all others to fileInfoBuffer for DownUpdate.
                for (int i = 0; i < (fileTotalLen - 1); i += 2)
                {
                    packedByte[0] = totalBuffer[i];
                    packedByte[1] = totalBuffer[i + 1];
                    if (i < 0x160 || i >= 0x302)
                    {

                        fileInfoBuffer[fileInfoLen] = Convert.ToByte(Convert.ToInt32(Encoding.Default.GetString(packedByte), 16));
                        fileInfoLen++;
                    }
                    else
                    {
                        fileInfo[fileInfoInfoLen] = Convert.ToByte(Convert.ToInt32(Encoding.Default.GetString(packedByte), 16));
                        fileInfoInfoLen++;
                    }
                }

                lock (transferLock)
                {
                    isConnected = false;

                    // Same rediscovery as HeartBeat; if no device answers, update ends without
                    // yielding and lastResult is false.
                    if (forcePort == null || forcePort.Trim().Length == 0)
                    {
                        if (portname != null && portname.Length > 0)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                VerifyZRCounter(portname);
                                if (isConnected)
                                    break;
                            }
                        }
                        if (!isConnected)
                            findSerialPort();
                        Common.GlobalStatus.Devicestatus = isConnected;
                        if (!Common.GlobalStatus.Devicestatus)
                        {
                            lastResult = false;
                            yield break;
                        }
                        sp = new SerialPort(portname);
                    }
                    else
                        sp = new SerialPort(forcePort);

                    sp.BaudRate = 115200;
                    sp.Parity = System.IO.Ports.Parity.None;
                    sp.ReadTimeout = 100;
                    sp.WriteTimeout = 100;
                    sp.DataBits = 8;
                    sp.StopBits = System.IO.Ports.StopBits.One;
                    sp.DataReceived += new SerialDataReceivedEventHandler(sp_UpdateDataReceived);
                    sp.Open();
                    //第一次需要进行重置
                    receivedUpdateData = null;
                    sp.DiscardInBuffer();
                    if (forcePort != null && forcePort.Length > 0)
                    {
                        if (!ForceUpdate(sp))
                        {
                            lastResult = false;
                            yield break;
                        }
                    }
                    else
                    {
                        if (!GeneralUpdate(sp))
                        {
                            lastResult = false;
                            yield break;
                        }
                    }
                    if (!BeginUpdate(sp))
                    {
                        lastResult = false;
                        yield break;
                    }
                    Thread.Sleep(500);

                    foreach (int i in DownUpdate(sp, fileInfoLen, fileInfoBuffer))
                    {
                        Thread.Sleep(20);
                        yield return i;
                    }

                    // DownUpdate sets lastResult, so false here means a block was rejected or
                    // unanswered.
                    if (!lastResult)
                        yield break;

                    if (!AfterUpdate(sp, fileInfoInfoLen, fileInfo))
                    {
                        lastResult = false;
                        yield break;
                    }

                    if (lastResult)
                    {
                        yield return 100;
                        Console.WriteLine("update success");
                    }
                }
            }
            finally
            {
                if (sp != null && sp.IsOpen)
                    sp.Close();
            }
        }

        /// <summary>
        /// Arms the single-byte state machine and waits up to 24 s for the device to send 0xaf then
        /// 0xfa; returns false only when no bytes arrived at all. isForceUpdateFlg stays set, which
        /// later makes AfterUpdate build its block from the file.
        /// </summary>
        private static bool ForceUpdate(SerialPort sp)
        {
            receivedUpdateData = null;
            sp.DiscardInBuffer();
            sp.ReceivedBytesThreshold = 1;
            forceUpdateIndex = 0;
            isForceUpdateFlg = true;
            
            waitForUpdateResult.WaitOne(24000);
            if (receivedUpdateData == null)
                return false;

            receivedUpdateData = null;
            sp.DiscardInBuffer();
            // Later steps expect two-byte replies, which in forced mode go through the handler's
            // signal-at-once path.
            sp.ReceivedBytesThreshold = 2;

            return true;
        }

        /// <summary>
        /// Sends ten 0xac bytes and requires the reply 0xca 0x01 within 10 s, then sends fc 02 ff
        /// cf and waits up to 2 s without checking that reply.
        /// </summary>
        private static bool GeneralUpdate(SerialPort sp)
        {
            byte[] bs = new byte[10];
            for (int i = 0; i < bs.Length; i++)
            {
                bs[i] = 0xac;
            }
            receivedUpdateData = null;
            sp.ReceivedBytesThreshold = 2;
            sp.DiscardInBuffer();
            sp.Write(bs, 0, bs.Length);
            waitForUpdateResult.WaitOne(10000);
            if (receivedUpdateData == null
                || receivedUpdateData[0] != 0xca
                || receivedUpdateData[1] != 0x01)
                return false;

            receivedUpdateData = null;
            sp.ReceivedBytesThreshold = 2;
            bs = new byte[4];
            bs[0] = 0xfc;
            bs[1] = 0x02;
            bs[2] = 0xff;
            bs[3] = 0xcf;
            sp.DiscardInBuffer();
            sp.Write(bs, 0, bs.Length);
            waitForUpdateResult.WaitOne(2000);
            return true;
        }

        /// <summary>
        /// Sends ten 0xac bytes and waits up to 2 s without checking the reply, then sends ca c3
        /// and requires cf 01 within 24 s.
        /// </summary>
        private static bool BeginUpdate(SerialPort sp)
        {
            byte[] bs = new byte[10];
            for (int i = 0; i < bs.Length; i++)
            {
                bs[i] = 0xac;
            }
            receivedUpdateData = null;
            sp.ReceivedBytesThreshold = 2;
            sp.DiscardInBuffer();
            sp.Write(bs, 0, bs.Length);
            waitForUpdateResult.WaitOne(2000);

            bs = new byte[2];
            bs[0] = 0xca;
            bs[1] = 0xc3;
            sp.DiscardInBuffer();
            sp.Write(bs, 0, bs.Length);
            waitForUpdateResult.WaitOne(24000);
            if (receivedUpdateData == null || receivedUpdateData[0] != 0xcf || receivedUpdateData[1] != 0x01)
                return false;

            return true;
        }

        /// <summary>
        /// Sends data in 512-byte blocks: a marker byte (0x3a, or 0x3f for a final partial block),
        /// the block, then a checksum of marker plus block bytes mod 256. Each needs cf 01 or cf af
        /// within 2 s, else lastResult becomes false and iteration stops. E.g. 1300 bytes give two
        /// full blocks and a 276-byte tail padded with 236 bytes of 0xff.
        /// </summary>
        private static IEnumerable<int> DownUpdate(SerialPort sp, int fileTotalLen, byte[] data)
        {
            byte[] bs = new byte[1];
            byte[] buffer = new byte[512];
            int packNumber = fileTotalLen / 512;
            int remian = fileTotalLen % 512;
            int sendNum = 0;
            while (sendNum < packNumber)
            {
                int percentry;
                bs = new byte[1];
                bs[0] = 0x3a;
                receivedUpdateData = null;
                sp.ReceivedBytesThreshold = 2;
                sp.DiscardInBuffer();
                sp.Write(bs, 0, bs.Length);
                Thread.Sleep(2);
                int sum = 0x3a;


                for (int i = 0; i < 512; i++)
                {
                    buffer[i] = data[sendNum * 512 + i];
                    sum += buffer[i];
                }

                sp.DiscardInBuffer();
                sp.Write(buffer, 0, buffer.Length);
                Thread.Sleep(50);
                // Going through a decimal string gives the same byte as a cast: for sum 658 the
                // checksum byte is 146.
                bs[0] = Convert.ToByte(Convert.ToString(sum % 256, 10));
                sp.DiscardInBuffer();
                sp.Write(bs, 0, bs.Length);
                waitForUpdateResult.WaitOne(2000);
                if (receivedUpdateData == null
                    || receivedUpdateData[0] != 0xcf
                    || (receivedUpdateData[1] != 0x01 && receivedUpdateData[1] != 0xaf))
                {
                    lastResult = false;
                    yield break;
                }
                // Integer percent of full blocks already sent, minus 5; e.g. block 5 of 10 yields
                // 45, and 95 follows the last block.
                percentry = sendNum * 100 / packNumber - 5;
                yield return percentry;
                sendNum++;
            }

            if (remian != 0)
            {
                bs = new byte[1];
                bs[0] = 0x3f;
                receivedUpdateData = null;
                sp.ReceivedBytesThreshold = 2;
                sp.DiscardInBuffer();
                sp.Write(bs, 0, bs.Length);
                Thread.Sleep(2);
                int sum = 0x3f;

                for (int i = 0; i < remian; i++)
                {
                    buffer[i] = data[packNumber * 512 + i];
                    sum += buffer[i];
                }

                for (int i = remian; i < 512; i++)
                {
                    buffer[i] = 0xff;
                    sum += buffer[i];
                }

                sp.DiscardInBuffer();
                sp.Write(buffer, 0, buffer.Length);
                Thread.Sleep(50);
                bs[0] = Convert.ToByte(Convert.ToString(sum % 256, 10));
                sp.DiscardInBuffer();
                sp.Write(bs, 0, bs.Length);
                waitForUpdateResult.WaitOne(2000);
                if (receivedUpdateData == null
                    || receivedUpdateData[0] != 0xcf
                    || (receivedUpdateData[1] != 0x01 && receivedUpdateData[1] != 0xaf))
                {
                    lastResult = false;
                    yield break;
                }
            }
            // Reached only when every block was acknowledged, or straight away when there is no
            // data.
            lastResult = true;
            yield return 95;
        }

        /// <summary>
        /// Sends marker 0x3e, a 512-byte info block and a checksum byte computed as in DownUpdate,
        /// then requires cf 01 or cf ae within 2 s. The first ten bytes always come from
        /// fileInfoBuffer.
        /// </summary>
        private static bool AfterUpdate(SerialPort sp, int fileInfoLen, byte[] fileInfoBuffer)
        {
            byte[] bs = new byte[1];
            byte[] buffer = new byte[512];
            int sum = 0x3e;
            bs[0] = 0x3e;
            receivedUpdateData = null;
            sp.ReceivedBytesThreshold = 2;
            sp.DiscardInBuffer();
            sp.Write(bs, 0, bs.Length);
            for (int i = 0; i < 10; i++)
            {
                buffer[i] = fileInfoBuffer[i];
                sum += buffer[i];
            }
            if (isForceUpdateFlg)
            {
                // Forced mode: bytes come from the file's info section up to fileInfoLen; past
                // that, positions 0xf1 to 0xf9 become 0x30 and the rest 0xff.
                for (int i = 10; i < buffer.Length; i++)
                {
                    if (i < fileInfoLen)
                        buffer[i] = fileInfoBuffer[i];
                    else
                        if (i > 0xf0 && i < 0xfa)
                        buffer[i] = 0x30;
                    else
                        buffer[i] = 0xff;

                    sum += buffer[i];
                }

            }
            else
            {
                // Normal mode: bytes 10 to 0x120 are copied from the last probe reply in
                // heartBeatData where it is long enough, and the rest become 0xff.
                for (int i = 10; i < buffer.Length; i++)
                {
                    if (i < 0x121 && i < heartBeatData.Length)
                        buffer[i] = heartBeatData[i];
                    else
                        buffer[i] = 0xff;

                    sum += buffer[i];
                }
            }
            sp.DiscardInBuffer();
            receivedUpdateData = null;
            sp.Write(buffer, 0, buffer.Length);

            bs[0] = Convert.ToByte(Convert.ToString(sum % 256, 10));
            sp.DiscardInBuffer();
            receivedUpdateData = null;
            sp.ReceivedBytesThreshold = 2;
            sp.Write(bs, 0, bs.Length);
            waitForUpdateResult.WaitOne(2000);
            if (receivedUpdateData == null
                || receivedUpdateData[0] != 0xcf
                || (receivedUpdateData[1] != 0x01 && receivedUpdateData[1] != 0xae))
                return false;
            return true;
        }
    }

}
#endregion
