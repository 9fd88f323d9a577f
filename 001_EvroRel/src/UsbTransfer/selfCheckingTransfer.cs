/*
 * Sends the counter a self-check command and turns its reply frame into a sorted list of distinct
 * error codes and a 16-bit value in scort.
 */
#region 遗留代码

using System;
using System.Collections.Generic;
namespace EvroRel.UsbTransfer
{
    public class selfCheckingTransfer : BillCounterTransferBase
    {
        private const int timeOut = 3000;

        public selfCheckingTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x103d, this);
        }
        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x103d);
        }
        /// <summary>
        /// Returns false, with an empty list and zero, if the counter is busy, the write fails or
        /// no reply arrives within 3 s.
        /// </summary>
        public bool transfer(out List<int> errList,out int scort)
        {
            errList = new List<int>();
            scort = 0;

            byte[] cmdBuffer = generateCmd(0x0c, 0x103d, null);
            if (myBillCounter.isBusy)
                return false;

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdBuffer))
                    return false;

                if (!wait(timeOut))
                    return false;
            }
            EvroRel.Common.DataBeans.Frame result = getResult;

            // Up to 16 codes sit in bytes 6 to 21; the first zero ends them and repeats are
            // dropped, e.g. 05 03 05 00 gives [3, 5] after sorting.
            for (int i = 6; i < 22; i++)
            {
                if (result.data[i] == 0x00)
                    break;
                if (!errList.Contains(result.data[i]))
                    errList.Add(result.data[i]);
            }

            errList.Sort();

            byte[] buffer = new byte[2];
            Array.Copy(result.data,22, buffer, 0, 2);
            // BitConverter uses host byte order, so bytes 0x10 0x00 give 16 on little-endian
            // machines.
            scort = BitConverter.ToUInt16(buffer, 0);

            return true;
        }
    }
}
#endregion
