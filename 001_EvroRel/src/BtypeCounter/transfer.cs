/*
 * Wraps the MA101 bridge calls that talk to a B-type counter: polling a heartbeat packet, reading
 * a version string, and pushing a firmware image. heartBeat and getVersion each do one exchange
 * under the counter's transferLock. update holds that same lock for its whole enumeration and runs
 * enterUpdate, beginUpdate and downUpdate in that order, while updateOldBC holds
 * BtypeCounter.openLock and hands the file to fnUpdate. Packets are checked with an additive
 * checksum: every byte, the last included, must sum to zero modulo 256. The update methods are
 * lazy iterators that yield percent progress and record their outcome in the static lastResult,
 * which getLastResult exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Threading;
using EvroRel.Common.DataBeans;
using EvroRel.Common;

namespace EvroRel.BtypeCounter
{
    // MA101函数封装
    public class transfer
    {
        /// <summary>
        /// Shared by every BtypeCounter instance, because it is static. Only the update paths write
        /// it, so it describes the most recent update on any counter.
        /// </summary>
        private static Boolean lastResult;  ///< 标记最后一次函数调用是否成功

        /// <summary>
        /// Reads one 29-byte heartbeat, verifies its checksum, decodes it, and then sends a single
        /// 0x00 byte back. It returns null if the read fails, the read is short, or the checksum
        /// fails. Here WriteBuff receives the packet and ReadBuff holds the byte that is sent.
        /// </summary>
        public static BtypeRealTimeCount heartBeat(BtypeCounter bc)
        {
            lock (bc.transferLock)
            {
                // 常量部分
                uint writeLen = 29;
                uint WriteBytes = 0;
                byte[] WriteBuff = new byte[writeLen];

                uint readLen2 = 1;
                uint retWriteLen = 0;
                byte[] ReadBuff = new byte[readLen2];

                BtypeRealTimeCount bb = null;

                // A nonzero status or fewer than 29 bytes skips decoding entirely, so bb stays
                // null.
                uint ret = MA101.MA101_ReadData(bc.bridge, WriteBuff, writeLen, ref WriteBytes);
                if (ret == 0 && WriteBytes == writeLen)
                {
                    Byte checkSum = 0;
                    // The byte sum wraps modulo 256. For example, bytes totalling 0x300 leave
                    // checkSum at 0 and pass.
                    for (int i = 0; i < WriteBuff.Length; i++)
                    {
                        checkSum += WriteBuff[i];
                    }
                    if (checkSum != 0)
                    {
                        System.Console.WriteLine("check failed!");
                        return null;
                    }

                    bb = dispHeartBeat(WriteBuff);

                    // The one-byte reply goes out only after a valid packet has been decoded. Its
                    // status does not affect the returned value.
                    ReadBuff[0] = 0x00;
                    ret = MA101.MA101_WriteData(bc.bridge, ReadBuff, readLen2, ref retWriteLen);
                   
                }
                return bb;
            }
        }

        /// <summary>
        /// 计算并返回心跳包状态
        /// </summary>
        /// <param name="buff">心跳包数据</param>
        /// <returns>用于界面显示的心跳包数据</returns>
        private static BtypeRealTimeCount dispHeartBeat(byte[] buff)
        {
            BtypeRealTimeCount bb = new BtypeRealTimeCount();

            // Byte 27 is a bit field: bit 0 sets QingDian, and so on up to bit 7, which sets
            // Zhang1.
            bb.QingDian = ((buff[27] & 0x01) == 0x01);
            bb.QingFen = ((buff[27] & 0x02) == 0x02);
            bb.JinE = ((buff[27] & 0x04) == 0x04);
            bb.ZhiNeg = ((buff[27] & 0x08) == 0x08);
            bb.Zhang2 = ((buff[27] & 0x10) == 0x10);
            bb.Yuan = ((buff[27] & 0x20) == 0x20);
            bb.YiChang = ((buff[27] & 0x40) == 0x40);
            bb.Zhang1 = ((buff[27] & 0x80) == 0x80);

            int num100 = 0;
            int num50 = 0;
            int num20 = 0;
            int num10 = 0;
            int num5 = 0;
            int sum1 = 0;
            int sum2 = 0;

            // Bytes 2 to 5 hold sum1 as one decimal digit per byte, least significant first. For
            // example, 3,2,0,1 gives 3+20+0+1000=1023. Any byte of 10 or more adds nothing, so
            // that position reads as zero.
            if (buff[2] < 10)
            {
                sum1 += buff[2];
            }
            if (buff[3] < 10)
            {
                sum1 += buff[3] * 10;
            }
            if (buff[4] < 10)
            {
                sum1 += buff[4] * 100;
            }
            if (buff[5] < 10)
            {
                sum1 += buff[5] * 1000;
            }
            // Bytes 6 to 11 hold sum2 the same way, with six digits, least significant first.
            if (buff[6] < 10)
            {
                sum2 += buff[6];
            }
            if (buff[7] < 10)
            {
                sum2 += buff[7] * 10;
            }
            if (buff[8] < 10)
            {
                sum2 += buff[8] * 100;
            }
            if (buff[9] < 10)
            {
                sum2 += buff[9] * 1000;
            }
            if (buff[10] < 10)
            {
                sum2 += buff[10] * 10000;
            }
            if (buff[11] < 10)
            {
                sum2 += buff[11] * 100000;
            }

            // Each denomination count takes three bytes with the most significant digit first. For
            // example, bytes 12 to 14 equal to 1,2,5 give num100=125. Bytes above 9 are skipped,
            // as for the sums.
            if (buff[12] < 10)
            {
                num100 += buff[12] * 100;
            }
            if (buff[13] < 10)
            {
                num100 += buff[13] * 10;
            }
            if (buff[14] < 10)
            {
                num100 += buff[14];
            }
            if (buff[15] < 10)
            {
                num50 += buff[15] * 100;
            }
            if (buff[16] < 10)
            {
                num50 += buff[16] * 10;
            }
            if (buff[17] < 10)
            {
                num50 += buff[17];
            }
            if (buff[18] < 10)
            {
                num20 += buff[18] * 100;
            }
            if (buff[19] < 10)
            {
                num20 += buff[19] * 10;
            }
            if (buff[20] < 10)
            {
                num20 += buff[20];
            }
            if (buff[21] < 10)
            {
                num10 += buff[21] * 100;
            }
            if (buff[22] < 10)
            {
                num10 += buff[22] * 10;
            }
            if (buff[23] < 10)
            {
                num10 += buff[23];
            }
            if (buff[24] < 10)
            {
                num5 += buff[24] * 100;
            }
            if (buff[25] < 10)
            {
                num5 += buff[25] * 10;
            }
            if (buff[26] < 10)
            {
                num5 += buff[26];
            }
            // Diagnostic console output only; it does not affect the returned object.
            System.Console.WriteLine(String.Format("100元:{0}张,50元:{1}张,20元:{2}张,10元:{3}张,5元:{4}张\r\n点钞:{5},合计:{6}",
                num100, num50, num20, num10, num5, sum1, sum2));

            bb.Num100 = num100;
            bb.Num50 = num50;
            bb.Num20 = num20;
            bb.Num10 = num10;
            bb.Num5 = num5;
            bb.Zhg1 = sum1;
            bb.Zhg2 = sum2;

            return bb;
        }

        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <returns></returns>
        public static String getVersion(BtypeCounter bc)
        {
            // Sends a fixed 8-byte version request and expects an 8-byte zero-sum reply. It makes
            // up to 10 attempts while holding transferLock, so heartbeats wait until it finishes.
            lock (bc.transferLock)
            {
                // 常量部分
                uint readLen = 8;
                uint ReadBytes = 0;
                uint retWriteLen = 0;
                byte[] ReadBuff = new byte[readLen];
                byte[] WriteBuff = new byte[8];
                // The request satisfies the same checksum rule: 0x5A+0xA5+0x03+0xFE = 0x200, which
                // is zero modulo 256.
                WriteBuff[0] = 0x5a;
                WriteBuff[1] = 0xa5;
                WriteBuff[2] = 0x03;
                WriteBuff[3] = 0x00;
                WriteBuff[4] = 0x00;
                WriteBuff[5] = 0x00;
                WriteBuff[6] = 0x00;
                WriteBuff[7] = 0xFE;


                // 优化算法，如果读取失败或者校验错误，则重传本函数再重新读取
                Boolean haveNextPort = true;
                int counter = 0;
                String ret = null;

                // Each attempt resends the request before reading, so a corrupt or missing reply
                // gets a fresh exchange. A write failure, read failure or bad checksum only logs
                // the error and counts as one attempt.
                do
                {
                    uint WriteLen = (uint)WriteBuff.Length;
                    uint retWriteBuff = MA101.MA101_WriteData(bc.bridge, WriteBuff, WriteLen, ref retWriteLen);
                    if (retWriteBuff == 0 && retWriteLen == WriteLen)
                    {
                        uint retReadBuff = MA101.MA101_ReadData(bc.bridge, ReadBuff, readLen, ref ReadBytes);
                        if (retReadBuff == 0 && ReadBytes == readLen)
                        {
                            byte checkSum = 0;
                            for (int i = 0; i < ReadBytes; i++)
                            {
                                checkSum += ReadBuff[i];
                            }
                            if (checkSum == 0)
                            {
                                // The version is built from reply bytes 3 to 6. Bytes 3 and 6 go
                                // through dispChar, and bytes 4 and 5 become two hex digits each.
                                // For example, 0x01,0x23,0x45,0x10 gives "12345H".
                                StringBuilder sb = new StringBuilder();
                                sb.Append(dispChar(ReadBuff[3]));
                                sb.Append(ReadBuff[4].ToString("X2"));
                                sb.Append(ReadBuff[5].ToString("X2"));
                                sb.Append(dispChar(ReadBuff[6]));

                                ret = sb.ToString();
                                System.Console.WriteLine(ret);
                                // Clearing the flag both stops the loop and marks success for the
                                // check after it.
                                haveNextPort = false;
                            }
                            else
                            {
                                System.Console.WriteLine("ver check fail!  counter:" + counter);
                            }

                        }
                        else
                        {
                            System.Console.WriteLine("read ver fail! couter:" + counter + "   " + EvroRel.BtypeCounter.ResultHelper.helper(retReadBuff));
                        }
                    }
                    else
                    {
                        System.Console.WriteLine("write ver fail! " + counter + "   " + EvroRel.BtypeCounter.ResultHelper.helper(retWriteBuff));
                    }

                    counter++;
                } while (haveNextPort && counter < 10);

                // After 10 failed attempts the caller gets null rather than a partial string.
                if (haveNextPort)
                {
                    return null;
                }

                return ret;
            }
        }


        /// <summary>
        /// 获取最后一次执行更新的结果
        /// </summary>
        public static Boolean getLastResult
        {
            get { return lastResult; }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until it is enumerated, and openLock stays held across each
        /// yield. The caller must therefore finish or dispose the enumeration on the thread that
        /// started it so the finally block can release the lock. If bc is not null, both buffers
        /// are cleared and the bridge is disconnected before fnUpdate takes over.
        /// </summary>
        public static IEnumerable<int> updateOldBC(BtypeCounter bc, String url)
        {
            // 升级的过程中不允许有其他的发送和读取操作
            Boolean looked = false;
            try
            {
                // The ref flag becomes true only when the lock is actually taken, so the finally
                // block releases only a lock this call owns.
                Monitor.Enter(BtypeCounter.openLock, ref looked);

                // 先关闭动态库
                if (bc != null)
                {
                    MA101.MA101_ClearBridgeBuffer(bc.bridge);
                    MA101.MA101_ClearDevBuffer(bc.bridge);
                    MA101.MA101_DisconnectBridge(bc.bridge);
                }

                // Progress 20 is reported before the blocking fnUpdate call starts.
                yield return 20;

                Byte ret = MA101.fnUpdate(url, 15000);
                if (ret == 0)
                {
                    lastResult = true;
                    yield return 100;
                }
                else
                {
                    lastResult = false;
                    // The exception surfaces from the caller's MoveNext; the finally block still
                    // releases openLock.
                    throw new Exception(EvroRel.BtypeCounter.ResultHelper.helperBC(ret));
                }

                // Runs only if the caller resumes enumeration after receiving 100.
                if (lastResult)
                {
                    System.Console.WriteLine("update success");
                }

            }
            finally
            {
                if (looked)
                {
                    Monitor.Exit(BtypeCounter.openLock);
                }
            }
        }

        /// <summary>
        /// Reads the whole image before taking transferLock. A missing or unreadable file therefore
        /// throws before any command is sent and while no lock is held. The lock is then held
        /// across every yield until the enumeration ends or is disposed.
        /// </summary>
        public static IEnumerable<int> update(BtypeCounter bc, String url)
        {
            // 升级的过程中不允许有其他的发送和读取操作
            Boolean looked = false;
            try
            {
                byte[] buff = null;
                uint writeLen = 0;

                // 判断本地升级文件是否存在 并读取内容
                using (FileStream fs = new FileStream(url, FileMode.Open, FileAccess.Read))
                {
                    buff = new byte[fs.Length];
                    // The full file length is later sent to the device in beginUpdate, but only
                    // its low 16 bits are included.
                    writeLen = (uint)buff.Length;

                    fs.Read(buff, 0, buff.Length);
                }

                Monitor.Enter(bc.transferLock, ref looked);

                // 清空缓冲区
                uint ret = MA101.MA101_ClearDevBuffer(bc.bridge);
                // The clear result is only logged; a failure here does not stop the update.
                System.Console.WriteLine(ResultHelper.helper(ret));

                // The device must first confirm update mode, then accept the length, and only then
                // take data packets. If an early step fails, the sequence yields no values and
                // lastResult is false.
                if (!enterUpdate(bc))
                {
                    lastResult = false;
                    yield break;
                }

                if (!beginUpdate(bc, writeLen))
                {
                    lastResult = false;
                    yield break;
                }

                // Forwards downUpdate's progress values. downUpdate itself sets lastResult, which
                // the check below reads.
                foreach (int x in downUpdate(bc, buff))
                {
                    yield return x;
                }

                if (lastResult)
                {
                    System.Console.WriteLine("update success");
                }

            }
            finally
            {
                if (looked)
                {
                    Monitor.Exit(bc.transferLock);
                }
            }
        }



        /// <summary>
        /// Sends the fixed request 5A A5 00 00 00 00 00 01, which sums to 0x100 and so to zero
        /// modulo 256. It then waits 500 ms for the device to answer and matches the answer byte by
        /// byte against a 9-byte expected reply. Callers must hold transferLock; update does so.
        /// </summary>
        private static Boolean enterUpdate(BtypeCounter bc)
        {
            // 常量部分
            uint readLen = 9;
            uint ReadBytes = 0;
            uint retWriteLen = 0;
            byte[] ReadBuff = new byte[readLen];
            byte[] WriteBuff = new byte[8];
            WriteBuff[0] = 0x5a;
            WriteBuff[1] = 0xa5;
            WriteBuff[2] = 0x00;
            WriteBuff[3] = 0x00;
            WriteBuff[4] = 0x00;
            WriteBuff[5] = 0x00;
            WriteBuff[6] = 0x00;
            WriteBuff[7] = 0x01;

            // 写入枚举状态请求
            uint retBuff = MA101.MA101_WriteData(bc.bridge, WriteBuff, (uint)WriteBuff.Length, ref retWriteLen);
            if (retBuff != 0 || retWriteLen != WriteBuff.Length)
            {
                System.Console.WriteLine("enterUpdate write:" + ResultHelper.helper(retBuff));
                return false;
            }

            Thread.Sleep(500);
            // 状态响应
            retBuff = MA101.MA101_ReadData(bc.bridge, ReadBuff, readLen, ref ReadBytes);
            if (retBuff != 0)
            {
                System.Console.WriteLine("enterUpdate read:" + ResultHelper.helper(retBuff));
                return false;
            }

            // 响应结果校验
            // MEGA
            byte[] rightRes = new byte[9] { 0x41, 0xa5, 0x5a, 0x00, 0x4d, 0x45, 0x47, 0x41, 0xe7 };
            // Only the ReadBytes bytes actually received are compared against rightRes.
            for (int i = 0; i < ReadBytes; i++)
            {
                if (ReadBuff[i] != rightRes[i])
                {
                    System.Console.WriteLine("enterupdate check fail!");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the start command 5A A5 01, then the file length low byte, the file length high
        /// byte, 00, 0C, and finally a checksum byte. For example, a length of 0x1234 sends 0x34
        /// and then 0x12. Any higher bits of the length are dropped.
        /// </summary>
        private static Boolean beginUpdate(BtypeCounter bc, uint fileLength)
        {
            // 常量部分
            uint readLen = 1;
            uint ReadBytes = 0;
            uint retWriteLen = 0;
            byte[] ReadBuff = new byte[readLen];
            byte[] WriteBuff = new byte[8];
            WriteBuff[0] = 0x5a;
            WriteBuff[1] = 0xa5;
            WriteBuff[2] = 0x01;
            WriteBuff[3] = (byte)((fileLength) & 0x00FF);
            WriteBuff[4] = (byte)((fileLength >> 8) & 0x00FF);
            WriteBuff[5] = 0x00;
            WriteBuff[6] = 0x0c;

            // 计算校验位
            int sum = 0;
            for (int i = 0; i < WriteBuff.Length - 1; i++)
            {
                sum += WriteBuff[i];
            }
            // Makes the frame total zero modulo 256. If the first seven bytes sum to 0x350,
            // (byte)sum is 0x50 and the checksum is 0xB0. If (byte)sum is 0, then 0x100 cast to
            // byte gives 0x00, which still holds.
            WriteBuff[7] = (byte)(0x100 - (byte)sum);


            // 发送启动升级命令
            uint ret = MA101.MA101_WriteData(bc.bridge, WriteBuff, (uint)WriteBuff.Length, ref retWriteLen);
            if (ret != 0 || retWriteLen != WriteBuff.Length)
            {
                System.Console.WriteLine("beginUpdate write:" + ResultHelper.helper(ret));
                return false;
            }
            // Waits 2 s before reading the one-byte acknowledgement.
            Thread.Sleep(2000);

            // 状态响应
            ret = MA101.MA101_ReadData(bc.bridge, ReadBuff, readLen, ref ReadBytes);
            if (ret != 0)
            {
                System.Console.WriteLine("beginrUpdate read:" + ResultHelper.helper(ret));
                return false;
            }
            // The device must reply 0x41. If no byte arrives, ReadBuff[0] keeps its initial 0 and
            // this check fails.
            if (ReadBuff[0] != 0x41)
            {
                System.Console.WriteLine("beginUpdate check fail! + 0x" + ReadBuff[0].ToString("X2"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 开始升级
        /// </summary>
        /// <param name="data">升级数据</param>
        /// <returns>升级进度</returns>
        private static IEnumerable<int> downUpdate(BtypeCounter bc, byte[] data)
        {
            // 常量部分
            const uint UpPacketLen = 64 + 1;
            uint ret = 0;
            uint WriteBytes = 0;
            byte[] WriteBuff = new byte[UpPacketLen];

            // 计算升级数据包数量
            int packetSize = data.Length / 64;
            int packetRest = data.Length % 64;
            Console.WriteLine("packet:" + packetSize);
            Console.WriteLine("rest:" + packetRest);

            // 计算校验位
            int sum = 0;
            for (int packageIndex = 0; packageIndex < packetSize; packageIndex++)
            {
                sum = 0;

                for (int i = 0; i < 64; i++)
                {
                    WriteBuff[i] = data[packageIndex * 64 + i];
                    sum += WriteBuff[i];
                }

                // 计算校验位
                WriteBuff[64] = (byte)(0x100 - (byte)sum);

                // 发送升级包
                ret = MA101.MA101_WriteData(bc.bridge, WriteBuff, UpPacketLen, ref WriteBytes);
                if (ret != 0 || WriteBytes != UpPacketLen)
                {
                    Console.WriteLine("updating write fail, packet:" + packageIndex + "   " + ResultHelper.helper(ret));
                    lastResult = false;
                    yield break;
                }

                // 30 ms between packets paces the device; each packet is reported before the next
                // one is built.
                Thread.Sleep(30); ;
                yield return packageIndex * 100 / packetSize;
            }
            // 如果最后一个数据包不完整 需要补0xff
            if (packetRest != 0)
            {
                sum = 0;

                for (int i = 0; i < packetRest; i++)
                {
                    WriteBuff[i] = data[packetSize * 64 + i];
                    sum += WriteBuff[i];
                }
				
                // The padding bytes are included in the checksum, so the sum covers all 64 data
                // slots.
                for (int i = packetRest; i < 64; i++)
                {
                    WriteBuff[i] = 0xff;
                    sum += 0xff;
                }

                // 计算校验位
                WriteBuff[64] = (byte)(0x100 - (byte)sum);

                // 发送升级包
                ret = MA101.MA101_WriteData(bc.bridge, WriteBuff, UpPacketLen, ref WriteBytes);
                if (ret != 0 || WriteBytes != UpPacketLen)
                {
                    Console.WriteLine("updating write fail, rest   " + ResultHelper.helper(ret));
                    lastResult = false;
                    yield break;
                }
            }


            // Reached only when every packet was written in full. An empty image reaches this
            // point too, without sending any packet.
            lastResult = true;
            yield return 100;
        }

        /// <summary>
        /// Maps display codes to characters: 0x00 to 0x0F become hex digits, and 0x10 to 0x19
        /// become letters, a space or an underscore. Any other value returns an empty string, so
        /// that position simply disappears from the version text.
        /// </summary>
        private static String dispChar(byte b)
        {
            switch (b)
            {
                case 0x00: return "0";
                case 0x01: return "1";
                case 0x02: return "2";
                case 0x03: return "3";
                case 0x04: return "4";
                case 0x05: return "5";
                case 0x06: return "6";
                case 0x07: return "7";
                case 0x08: return "8";
                case 0x09: return "9";
                case 0x0a: return "A";
                case 0x0b: return "B";
                case 0x0c: return "C";
                case 0x0d: return "D";
                case 0x0e: return "E";
                case 0x0f: return "F";
                case 0x10: return "H";
                case 0x11: return "L";
                case 0x12: return "N";
                case 0x13: return "U";
                case 0x14: return "P";
                case 0x15: return "O";
                case 0x16: return " ";
                case 0x17: return "_";
                case 0x18: return "J";
                case 0x19: return "Y";
                default: return String.Empty;
            }
        }
    }
}
