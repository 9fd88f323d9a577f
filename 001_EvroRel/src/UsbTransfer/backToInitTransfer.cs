using System;

namespace EvroRel.UsbTransfer
{
    public class backToInitTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public backToInitTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_BACK_TO_INIT, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_BACK_TO_INIT);
        }

        /// <summary>
        /// 复位: 恢复出厂设置
        /// </summary>
        /// <returns></returns>
        public bool transfer()
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_BACK_TO_INIT, null);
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
            // The status word at offset 6 must be 0 for success.
            Array.Copy(this.getResult.data, 6, resultByte, 0, 2);
            return BitConverter.ToUInt16(resultByte, 0) == 0;
        }
    }
}
