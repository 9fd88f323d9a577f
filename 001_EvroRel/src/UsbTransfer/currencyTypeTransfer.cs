/*
 * Reads and changes the counter's per-type currency tables over the shared device link.
 * getCurrencyTypeList asks for all 256 list entries one index at a time with command 0x1040, and
 * getCurrencyTypeSwitch fetches the 256-byte on/off table with 0x1041. turnOn and turnOff edit
 * that table and send it back whole with 0x1042. Both tables are static, so every instance shares
 * them, and turnOn and turnOff return false until getCurrencyTypeSwitch has filled the switch
 * table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvroRel.UsbTransfer;

namespace EvroRel.UsbTransfer
{
    public class currencyTypeTransfer : BillCounterTransferBase
    {
        /// <summary>
        /// Milliseconds passed to wait for each reply; a full list read can wait this long for each
        /// of its 256 requests.
        /// </summary>
        private const int timeOut = 500;

        private List<int> cmdList;

        //币种类型列表
        static byte[] currencyTypeList;

        //币种开关列表
        static byte[] currencyTypeSwitch;

        public currencyTypeTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            // Registers this instance for the two reply codes it reads; Dispose removes that
            // registration.
            cmdList = new List<int>();
            cmdList.Add(0x1040);
            cmdList.Add(0x1041);
            myBillCounter.registCmd(cmdList, this);
        }

        public override void Dispose()
        {
            if (cmdList != null)
            {
                myBillCounter.unRegistCmd(cmdList);
            }
        }

        /// <summary>
        /// 获取币种类型列表
        /// </summary>
        /// <returns></returns>
        public bool getCurrencyTypeList()
        {
            byte[] tList = new byte[256];
            byte[] curIndex = new byte[2];
            // Two-byte index payload; the loop below overwrites it for each request.
            Array.Copy(BitConverter.GetBytes(0), 0, curIndex, 0, 2);
            byte[] cmdt = generateCmd(0x0c, 0x1040, curIndex);


            lock (myBillCounter.TransferLock)
            {
                for (int i = 0; i < tList.Length; i++)
                {
                    // Copies the low two bytes of i into the command at offset 6; on a
                    // little-endian machine, index 258 becomes 0x02, 0x01.
                    Array.Copy(BitConverter.GetBytes(i), 0, cmdt, 6, 2);

                    // Any failed write or timed-out reply returns at once and leaves the
                    // previously stored list untouched.
                    if (!myBillCounter.writeCmd(cmdt))
                    {
                        return false;
                    }

                    if (!wait(timeOut))
                    {
                        return false;
                    }
                    // The reply carries the index in bytes 6 and 7 and the entry in byte 8.
                    tList[i] = getResult.data[8];
                }
            }

            // Published only after all 256 replies arrive, and into a fresh array, so a failed run
            // never leaves a half-filled list behind.
            currencyTypeList = new byte[256];

            for (int j = 0; j < currencyTypeList.Length; j++)
            {
                currencyTypeList[j] = tList[j];
            }


            return true;
        }

        /// <summary>
        /// 获取币种开关列表
        /// </summary>
        /// <returns></returns>
        public bool getCurrencyTypeSwitch()
        {
            byte[] cmdt = generateCmd(0x0c, 0x1041, null);

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdt))
                {
                    return false;
                }

                if (!wait(timeOut))
                {
                    return false;
                }


            }

            // Reads frames until getResult yields null and handles both registered codes, so any
            // 0x1040 frames that turn up here also update the list.
            EvroRel.Common.DataBeans.Frame readVersion;
            while ((readVersion = this.getResult) != null)
            {
                if (readVersion.cmd == 0x1041)
                {
                    currencyTypeSwitch = new byte[256];
                    for (int i = 0; i < currencyTypeSwitch.Length; i++)
                    {
                        // The 256 switch bytes start at reply offset 6.
                        currencyTypeSwitch[i] = readVersion.data[i + 6];
                    }
                }
                else if (readVersion.cmd == 0x1040)
                {
                    if (currencyTypeList != null)
                    {

                        byte[] curIndex = new byte[4];
                        Array.Copy(readVersion.data, 6, curIndex, 0, 2);
                        // curIndex is four bytes with the top two left zero, so tt is the 16-bit
                        // index from offsets 6 and 7. Index 0 and values of 256 and above are
                        // skipped.
                        int tt = BitConverter.ToInt32(curIndex, 0);
                        if (tt > 0)
                        {
                            if (tt < currencyTypeList.Length)
                            {
                                currencyTypeList[tt] = readVersion.data[8];
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取设备的币种开关、类型列表
        /// </summary>
        public byte[] getList
        {
            get
            {
                return currencyTypeList;
            }
        }

        public byte[] getSwitch
        {
            get
            {
                return currencyTypeSwitch;
            }
        }

        public bool turnOn(int nType)
        {
            if (currencyTypeSwitch == null)
            {
                return false;
            }

            if (nType < 0 || nType >= currencyTypeSwitch.Length)
            {
                return false;
            }

            // The shared table is changed before sending, and the change stays in place even if
            // turnSwitch returns false.
            currencyTypeSwitch[nType] = 0x01;
            return turnSwitch();

        }

        /// <summary>
        /// Mirror of turnOn with the same range and null checks, but it writes 0x00.
        /// </summary>
        public bool turnOff(int nType)
        {
            if (currencyTypeSwitch == null)
            {
                return false;
            }

            if (nType < 0 || nType >= currencyTypeSwitch.Length)
            {
                return false;
            }
            currencyTypeSwitch[nType] = 0x00;
            return turnSwitch();
        }

        //发送开关
        private bool turnSwitch()
        {
            // Sends the whole 256-byte table with length 266, which is the table size plus 10.
            byte[] temp = generateCmd((ushort)(currencyTypeSwitch.Length + 10), 0x1042, currencyTypeSwitch);

            // Returns false without sending when the device is busy. No reply is awaited, so true
            // only means the write succeeded.
            if (myBillCounter.isBusy)
            {
                return false;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(temp))
                {
                    return false;
                }


            }
            return true;

        }

    }
}
