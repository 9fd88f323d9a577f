using System;
using System.Text;

namespace EvroRel.UsbTransfer
{
    public class delBlackCurrencyTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public delBlackCurrencyTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_DEL_BLACKNO, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_DEL_BLACKNO);
        }

        /// <summary>
        /// 删除黑名单货币编号: no goes padded like addBlackCurrencyNoTransfer; the device answers
        /// status 0 when it held and removed it.
        /// </summary>
        public bool transfer(string no)
        {
            byte[] hno = Encoding.ASCII.GetBytes(no);
            if (hno.Length > 13)
            {
                return false;
            }
            byte[] data = new byte[13];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0x20;
            }
            Array.Copy(hno, 0, data, 0, hno.Length);

            byte[] cmdt = generateCmd(23, (int)Commands.CMD_DEL_BLACKNO, data);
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

            return BitConverter.ToUInt16(this.getResult.data, 6) == 0;
        }
    }
}
