/*
 * Updates the bill counter's client firmware in three stages run from one iterator. NorFlash sends
 * the size and version and passes on the device's progress, sendPackage writes the file in
 * 512-byte packets, and execute asks the device to run it, after which transfer waits for
 * CMD_UPDATA_CLIENT_EXECUTE_RESP. Each stage records success in excuteResult, which transfer
 * checks before going on and which callers read through getExcuteResult. The yielded numbers form
 * one progress scale: the device's own values during the first stage, 100 to 200 while sending,
 * and 201 once execute has been written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Collections;

namespace EvroRel.UsbTransfer
{
    public class updateClientTransfer : BillCounterTransferBase
    {
        private const int norFlashTimeOut = 2000;
        private const int excuteSleepTime = 5000;
        private const int excuteTimeOut = 600000;

        public updateClientTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            cmdList = new List<int>();
            cmdList.Add((int)Commands.CMD_UPDATA_CLIENT_NORFLASH);
            cmdList.Add((int)Commands.CMD_UPDATA_CLIENT_NORFLASH_CONTINUE);
            cmdList.Add((int)Commands.CMD_UPDATA_CLIENT_EXECUTE_RESP);
            myBillCounter.registCmd(cmdList, this);
        }

        public override void Dispose()
        {
            if (cmdList != null)
            {
                myBillCounter.unRegistCmd(cmdList);
            }
        }

        private bool excuteResult;
        private List<int> cmdList;
        public bool getExcuteResult
        {
            get { return excuteResult; }
        }

        /// <summary>
        /// Nothing here runs until the caller starts enumerating, so the file is read and the lock
        /// taken on the first MoveNext. TransferLock stays held and isBusy and isUpdateFlag stay
        /// set until the sequence ends, so the caller must enumerate to the end or dispose the
        /// enumerator to let the finally block release them.
        /// </summary>
        public IEnumerable<int> transfer(string url, ushort version)
        {
            byte[] bt;
            int length;
            using (FileStream fs = new FileStream(url, FileMode.Open))
            {
                length = (int)fs.Length;
                bt = new byte[length];
                fs.Read(bt, 0,length);
            }
            
            lock (myBillCounter.TransferLock)
            {
                try
                {
                    myBillCounter.isUpdateFlag = true;
                    myBillCounter.isBusy = true;
                    foreach (int file in NorFlash(version, length))
                    {
                        yield return file;
                    }
                    if (!excuteResult)
                    {
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }
                    yield return 100;

                    foreach (int file in sendPackage(bt, length))
                    {
                        yield return file;
                    }
                    if (!excuteResult)
                    {
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }

                    // Version 4 ends with success once all packets are written, without sending
                    // the execute request.
                    if (version == 4)
                    {
                        excuteResult = true;
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }

                    Thread.Sleep(excuteSleepTime);

                    if (!execute(length,version))
                    {
                        excuteResult = false;
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }
                    yield return 201;

                    // Version 3 ends with success as soon as the execute request is written,
                    // without waiting for its reply.
                    if (version == 3)
                    {
                        excuteResult = true;
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }

                    // Any other version waits up to excuteTimeOut for the execute reply, whose
                    // status at offset 6 must be 1, unlike the 0 that the first stage expects.
                    if (!wait(excuteTimeOut))
                    {
                        excuteResult = false;
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }

                    byte[] temp = new byte[2];
                    System.Array.Copy(getResult.data, 6, temp, 0, 2);
                    if (BitConverter.ToUInt16(temp, 0) != 1)
                    {
                        excuteResult = false;
                        myBillCounter.isUpdateFlag = false;
                        myBillCounter.isBusy = false;
                        yield break;
                    }

                    excuteResult = true;
                }
                finally
                {
                    myBillCounter.isUpdateFlag = false;
                    myBillCounter.isBusy = false;
                }
            }
        }

        /// <summary>
        /// Sends the version and the file length as 6 bytes (a two-byte type, then a four-byte
        /// length) and then loops over replies. Each CMD_UPDATA_CLIENT_NORFLASH_CONTINUE yields its
        /// status word as progress. The final CMD_UPDATA_CLIENT_NORFLASH ends the stage, with
        /// success only when its status is 0. A failed write or a wait longer than norFlashTimeOut
        /// sets excuteResult to false, and a frame with any other command code makes the loop wait
        /// again.
        /// </summary>
        private IEnumerable<int> NorFlash(ushort type, int length)
        {
            byte[] data = new byte[6];
            System.Array.Copy(BitConverter.GetBytes(type), 0, data, 0, 2);
            System.Array.Copy(BitConverter.GetBytes(length), 0, data, 2, 4);
            byte[] dat = generateCmd(16, (int)Commands.CMD_UPDATA_CLIENT_NORFLASH, data);

            if (!myBillCounter.writeCmd(dat))
            {
                excuteResult = false;
                yield break;
            }
            while (true)
            {
                if (!wait(norFlashTimeOut))
                {
                    excuteResult = false;
                    yield break;
                }

                EvroRel.Common.DataBeans.Frame f = getResult;
                byte[] res = new byte[2];
                Array.Copy(f.data, 6, res, 0, 2);
                switch (f.cmd)
                {
                    case (int)Commands.CMD_UPDATA_CLIENT_NORFLASH:
                        {
                            if(BitConverter.ToUInt16(res,0)!=0)
                            {
                                excuteResult =false;
                                yield break;
                            }
                            else
                            {
                                excuteResult=true;
                                yield break;
                            }
                        }
                    case (int)Commands.CMD_UPDATA_CLIENT_NORFLASH_CONTINUE:
                        {
                            yield return BitConverter.ToUInt16(res, 0);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes full 512-byte packets while more than 512 bytes remain, then one last packet with
        /// the rest, each with a two-byte size in front. It yields i/length*100+100 after each full
        /// packet and 200 after the last. For a 1200-byte file, the packets at 0 and 512 yield 100
        /// and 142, and the last packet carries 176 bytes before 200 is yielded.
        /// </summary>
        private IEnumerable<int> sendPackage(byte[] daByte, int length)
        {
            int i = 0;
            const int norFlashPacketSize = 512;

            for (i = 0; i + norFlashPacketSize<length; i += norFlashPacketSize)
            {
                byte[] data = new byte[norFlashPacketSize + 2];
                System.Array.Copy(BitConverter.GetBytes(norFlashPacketSize), 0, data, 0, 2);
                System.Array.Copy(daByte, i, data, 2, norFlashPacketSize);

                byte[] dat = generateCmd(524, (int)Commands.CMD_UPDATA_CLIENT_PACKET, data);
                if (!myBillCounter.writeCmd(dat))
                {
                    excuteResult = false;
                    yield break;
                }
                yield return (int)((float)i / (float)length * 100)+100;
            }

            // The last buffer is still 514 bytes, so any bytes past length-i stay zero. A file of
            // exactly 1024 bytes sends one full packet and then a last packet of 512 bytes.
            byte[] d1 = new byte[norFlashPacketSize + 2];
            System.Array.Copy(BitConverter.GetBytes(length - i),0, d1, 0, 2);
            System.Array.Copy(daByte, i, d1, 2, length - i);

            byte[] dat1 = generateCmd(524, (int)Commands.CMD_UPDATA_CLIENT_PACKET, d1);
            if (!myBillCounter.writeCmd(dat1))
            {
                excuteResult = false;
                yield break;
            }
            else
            {
                excuteResult = true;
                yield return 200;
            }
        }

        /// <summary>
        /// Uses the same 6-byte layout as NorFlash, type then length, and reports only whether the
        /// write succeeded.
        /// </summary>
        private bool execute(int length, int type)
        {
            byte[] data = new byte[6];
            System.Array.Copy(BitConverter.GetBytes(type), 0, data, 0, 2);
            System.Array.Copy(BitConverter.GetBytes(length), 0, data, 2, 4);

            byte[] dat = generateCmd(16, (int)Commands.CMD_UPDATA_CLIENT_EXECUTE, data);
            return myBillCounter.writeCmd(dat);
        }
    }
}
