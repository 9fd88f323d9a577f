/*
 * Queries the bill counter with command 0x103F and returns a value from its reply; registering in
 * the constructor routes replies here until Dispose removes that registration.
 */
using System;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class languageQueryTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;

        public languageQueryTransfer(wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x103F, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x103F);
        }

        public int transfer()
        {
            byte[] cmd = generateCmd(12, 0x103F, null);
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
            // Two reply bytes from offset 6 go into a zeroed four-byte buffer, so on a
            // little-endian host the result is 0 to 65535, never the -1 failure value.
            byte[] t = new byte[4] ;
            Array.Copy(getResult.data, 6, t, 0, 2);
            return BitConverter.ToInt32(t, 0);
        }
    }
}
