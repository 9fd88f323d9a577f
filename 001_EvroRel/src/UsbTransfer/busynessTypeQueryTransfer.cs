using System;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class busynessTypeQueryTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;

        public busynessTypeQueryTransfer(wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_QUERY_BUSYNESSTYPE, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_QUERY_BUSYNESSTYPE);
        }

        /// <summary>
        /// Returns the business mode (0 all currencies, 1 Euro) from reply bytes 6-7, or -1 if the
        /// write fails or no reply arrives in time.
        /// </summary>
        public int transfer()
        {
            byte[] cmd = generateCmd(12, (int)Commands.CMD_QUERY_BUSYNESSTYPE, null);
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmd))
                {
                    return -1;
                }
                if (!wait(timeOut))
                {
                    return -1;
                }
            }
            return BitConverter.ToUInt16(getResult.data, 6);
        }
    }
}
