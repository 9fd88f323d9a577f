/*
 * Sends command 0x1021 with no payload and waits up to 800 ms for the reply. It reports success
 * only when the status word in that reply is zero.
 */
using System;

namespace EvroRel.UsbTransfer
{
    public class trendsBlankBlackListTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public trendsBlankBlackListTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1021, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1021);
        }

        /// <summary>
        /// 清除空白冠字报警单
        /// </summary>
        /// <returns></returns>
        public bool transfer()
        {

            byte[] cmdt = generateCmd(12, 0x1021, null);
            // A busy device is refused before the lock is taken, so nothing is written.
            if (myBillCounter.isBusy)
            {
                return false;
            }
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

            byte[] resultByte = new byte[2];
            Array.Copy(this.getResult.data, 6, resultByte, 0, 2);
            // Status is the 16-bit value at reply offsets 6 and 7, and any nonzero value counts as
            // failure.
            if (BitConverter.ToUInt16(resultByte, 0) != 0)
            {
                return false;
            }

            return true;
        }
    }
}
