/*
 * Sends CMD_SUPER_INIT to the bill counter and reports whether it succeeded. It returns false
 * without sending while isBusy is set, and also when the write fails or wait times out. Otherwise
 * the result comes from the two-byte status at offset 6 of the reply, where only 0 counts as
 * success.
 */
using System;

namespace EvroRel.UsbTransfer
{
    public class selfRepairTransfer:BillCounterTransferBase
    {
        public selfRepairTransfer(EvroRel.Common.wrBillCounter bc):base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_SUPER_INIT, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_SUPER_INIT);
        }

        private const int timeOut = 500;
        public bool transfer()
        {
            byte[] myCmd = generateCmd(12, (int)Commands.CMD_SUPER_INIT,null);
            if (myBillCounter.isBusy)
            {
                return false;
            }
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(myCmd))
                {
                    return false;
                }
                if (!wait(timeOut))
                {
                    return false;
                }
            }
            byte[] data=new byte[2];
            System.Array.Copy(getResult.data, 6, data, 0, 2);
            if (BitConverter.ToUInt16(data, 0) != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
