using System;

namespace EvroRel.UsbTransfer
{
    public class sleepAbandonTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;

        public sleepAbandonTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_SLEEP_ABANDON, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_SLEEP_ABANDON);
        }

        /// <summary>
        /// 唤醒设备
        /// </summary>
        /// <returns></returns>
        public bool transfer()
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_SLEEP_ABANDON, null);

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
            // The status word at offset 6 must be 0 for success.
            Array.Copy(this.getResult.data, 6, resultByte, 0, 2);
            return BitConverter.ToUInt16(resultByte, 0) == 0;
        }
    }
}
