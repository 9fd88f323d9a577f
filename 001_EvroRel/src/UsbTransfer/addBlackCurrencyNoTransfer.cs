using System;
using System.Text;

namespace EvroRel.UsbTransfer
{
    public class addBlackCurrencyNoTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public addBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_ADD_BLACKNO, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_ADD_BLACKNO);
        }

        /// <summary>
        /// 添加黑名单货币编号: no goes as 13 ASCII bytes padded with 0x20. On a refusal err is the reason the
        /// device gives at reply offset 8 (0 bad format, 1 list full); -1 means no answer.
        /// </summary>
        public bool transfer(string no, out int err)
        {
            err = -1;
            byte[] hno = Encoding.ASCII.GetBytes(no);
            if (hno.Length > 13)
            {
                err = 0;
                return false;
            }
            byte[] data = new byte[13];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0x20;
            }
            Array.Copy(hno, 0, data, 0, hno.Length);

            byte[] cmdt = generateCmd(23, (int)Commands.CMD_ADD_BLACKNO, data);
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

            byte[] result = this.getResult.data;
            if (BitConverter.ToUInt16(result, 6) != 0)
            {
                err = BitConverter.ToUInt16(result, 8);
                return false;
            }
            return true;
        }
    }
}
