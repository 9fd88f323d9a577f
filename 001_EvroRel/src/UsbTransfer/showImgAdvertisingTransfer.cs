/*
 * Sends command 0x1053 with no payload and returns at once: no busy check, lock or reply wait, and
 * the write result is ignored.
 */
#region 遗留代码

namespace EvroRel.UsbTransfer
{
    public class showImgAdvertisingTransfer : BillCounterTransferBase
    {
        public showImgAdvertisingTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
        }

        public void transfer()
        {
            byte[] cmdBuffer = generateCmd(0x0c, 0x1053, null);
            myBillCounter.writeCmd(cmdBuffer);
        }
    }
}
#endregion
