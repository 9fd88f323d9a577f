using System;

namespace EvroRel.UsbTransfer
{
    public class getBlackCurrencyNoTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public getBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_GET_BLACKNO, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_GET_BLACKNO);
        }

        /// <summary>
        /// Asks for blacklist entry index (from 1) as a u16 payload. The reply has status 0 at
        /// offset 6 when the entry exists, then the number as 15 ASCII bytes at offset 8, padding
        /// kept.
        /// </summary>
        public bool transfer(int index, out string no)
        {
            no = null;
            byte[] cmdBuffer = generateCmd(12, (int)Commands.CMD_GET_BLACKNO, BitConverter.GetBytes((ushort)index));
            if (myBillCounter.isBusy)
                return false;

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdBuffer))
                    return false;

                if (!wait(timeOut))
                    return false;
            }

            byte[] data = getResult.data;
            if (BitConverter.ToUInt16(data, 6) != 0)
                return false;

            no = System.Text.Encoding.ASCII.GetString(data, 8, 15);
            return true;
        }
    }
}
