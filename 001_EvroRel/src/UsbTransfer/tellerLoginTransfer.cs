/*
 * Sends a teller login name to the counter as command 0x1056, without registering for or waiting
 * on a reply.
 */
using System;
using System.Text;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class tellerLoginTransfer : BillCounterTransferBase
    {
        public tellerLoginTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
        }

        public override void Dispose()
        {
        }

        public void transfer(string name)
        {
            byte[] data = new byte[21];
            byte[] hname = Encoding.ASCII.GetBytes(name);
            // Names over 20 ASCII bytes are silently dropped. Shorter names are zero-padded into
            // the 21-byte field.
            if (hname.Length > 20)
            {
                return;
            }

            Array.Copy(hname, 0, data, 0, hname.Length);

            byte[] tempCmd = generateCmd(0x020a, 0x1056, data);
            lock (myBillCounter.TransferLock)
            {
                // The write result is ignored, so the caller cannot tell whether the name reached
                // the device.
                myBillCounter.writeCmd(tempCmd);
            }
        }
    }
}
