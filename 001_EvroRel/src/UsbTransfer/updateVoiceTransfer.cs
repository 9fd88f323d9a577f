/*
 * Uploads a voice file to the bill counter through the start, packet and end requests described on
 * transfer, and send checks each reply. lastResult tells the caller afterwards whether the end
 * request was acknowledged. Any failure simply ends the sequence early with lastResult still
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EvroRel.UsbTransfer
{
    public class updateVoiceTransfer:BillCounterTransferBase
    {
        public updateVoiceTransfer(EvroRel.Common.wrBillCounter bc):base(bc)
        {
            cmdList = new List<int>();
            cmdList.Add((int)(Commands.CMD_UPDATA_VOICE_RESP));
            cmdList.Add((int)(Commands.CMD_UPDATA_VOICE_END_RESP));
            myBillCounter.registCmd(cmdList, this);
        }

        public override void Dispose()
        {
            if (cmdList != null)
            {
                myBillCounter.unRegistCmd(cmdList);
            }
        }

        private bool lastResult;
        private List<int> cmdList;
        public bool getLastResult
        {
            get { return lastResult; }
        }

        private const int timeOut = 100000;
        private const int protecolLen = 1024;

        /// <summary>
        /// 语音文件升级: a start request (length u32, packet count u16), the file in packets of
        /// protecolLen bytes (index u16, size u16, data), each acknowledged with
        /// CMD_UPDATA_VOICE_RESP, then an end request (length u32, byte sum u32) acknowledged with
        /// CMD_UPDATA_VOICE_END_RESP; every acknowledgement carries status 0 at offset 6. Yields
        /// 0 after the start, the share of packets sent below 100, and 100 at the end.
        /// </summary>
        public IEnumerable<int> transfer(string url)
        {
            // This runs on the first MoveNext, since nothing in an iterator runs before
            // enumeration starts.
            lastResult = false;
            byte[] file = File.ReadAllBytes(url);
            // This rounds up: a 3000-byte file gives (3000+1023)/1024 = 3 packets of 1024, 1024
            // and 952 bytes.
            int packetNum = (file.Length + protecolLen - 1) / protecolLen;
            uint sum = 0;
            // The unsigned sum of every byte is sent in the end request.
            foreach (byte b in file)
            {
                sum += b;
            }
            // A busy counter ends the sequence here with no values and lastResult false.
            if (myBillCounter.isBusy)
            {
                yield break;
            }

            // TransferLock, isBusy and isUpdateFlag stay held until the sequence finishes, so the
            // caller must enumerate to the end or dispose the enumerator for the finally block to
            // clear the flags and release the lock.
            lock (myBillCounter.TransferLock)
            {
                try
                {
                    myBillCounter.isUpdateFlag = true;
                    myBillCounter.isBusy = true;

                    byte[] start = new byte[6];
                    Array.Copy(BitConverter.GetBytes(file.Length), 0, start, 0, 4);
                    Array.Copy(BitConverter.GetBytes((ushort)packetNum), 0, start, 4, 2);
                    if (!send(generateCmd(16, (int)Commands.CMD_UPDATA_VOICE, start), (int)Commands.CMD_UPDATA_VOICE_RESP))
                    {
                        yield break;
                    }
                    yield return 0;

                    for (int i = 0; i < packetNum; i++)
                    {
                        int size = Math.Min(protecolLen, file.Length - i * protecolLen);
                        // Every packet buffer is protecolLen+4 bytes, so a short last packet is
                        // padded with zeros while its size field gives the real length.
                        byte[] packet = new byte[protecolLen + 4];
                        Array.Copy(BitConverter.GetBytes((ushort)i), 0, packet, 0, 2);
                        Array.Copy(BitConverter.GetBytes((ushort)size), 0, packet, 2, 2);
                        Array.Copy(file, i * protecolLen, packet, 4, size);
                        if (!send(generateCmd(protecolLen + 14, (int)Commands.CMD_UPDATA_VOICE_PACKET, packet), (int)Commands.CMD_UPDATA_VOICE_RESP))
                        {
                            yield break;
                        }
                        // For 3 packets this yields 33, 66 and 99, which leaves 100 for the end
                        // acknowledgement.
                        yield return (i + 1) * 99 / packetNum;
                    }

                    byte[] end = new byte[8];
                    Array.Copy(BitConverter.GetBytes(file.Length), 0, end, 0, 4);
                    Array.Copy(BitConverter.GetBytes(sum), 0, end, 4, 4);
                    if (!send(generateCmd(18, (int)Commands.CMD_UPDATA_VOICE_END, end), (int)Commands.CMD_UPDATA_VOICE_END_RESP))
                    {
                        yield break;
                    }
                    lastResult = true;
                    yield return 100;
                }
                finally
                {
                    myBillCounter.isUpdateFlag = false;
                    myBillCounter.isBusy = false;
                }
            }
        }

        /// <summary>
        /// Writes one request and waits for its acknowledgement with status 0.
        /// </summary>
        private bool send(byte[] cmd, int respCmd)
        {
            if (!myBillCounter.writeCmd(cmd))
            {
                return false;
            }
            if (!wait(timeOut))
            {
                return false;
            }
            EvroRel.Common.DataBeans.Frame f = getResult;
            // Matching respCmd keeps a packet acknowledgement from being taken for the end
            // acknowledgement, and the other way round.
            return f.cmd == respCmd && BitConverter.ToUInt16(f.data, 6) == 0;
        }
    }
}
