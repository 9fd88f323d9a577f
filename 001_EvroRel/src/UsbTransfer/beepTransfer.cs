namespace EvroRel.UsbTransfer
{
    public class beepTransfer : BillCounterTransferBase
    {
        public beepTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
        }

        /// <summary>
        /// 蜂鸣: sent without waiting for a reply; true means only that the write went out.
        /// </summary>
        public bool transfer()
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_BEEP, null);
            lock (myBillCounter.TransferLock)
            {
                return myBillCounter.writeCmd(cmdt);
            }
        }
    }
}
