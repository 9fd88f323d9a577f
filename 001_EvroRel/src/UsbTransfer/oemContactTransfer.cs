/*
 * Sends command 0x100f to a counter, waits up to 400 ms for the reply and stores the decoded phone
 * and website fields in GlobalStatus. On a failed write or a timeout, nothing is stored.
 */
using System;
using System.Text;
using EvroRel.Common;


namespace EvroRel.UsbTransfer
{
    public class oemContactTransfer : BillCounterTransferBase
    {
        const int timeOut = 400;

        public oemContactTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            // The command code is registered here and unregistered in Dispose.
            myBillCounter.registCmd(0x100f, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x100f);
        }

        public void transfer()
        {
            byte[] tempCmd = generateCmd(0x0c, 0x100f, null);


            // The write and the wait happen under TransferLock, so no other transfer's command
            // interleaves with this one.
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(tempCmd))
                {
                    return;
                }
                if (!wait(timeOut))
                {
                    return;
                }
            }

            //解析
            byte[] oemphone1 = new byte[50];
            byte[] oemphone2 = new byte[50];
            byte[] oemwebsite = new byte[50];
            byte[] oemwechat = new byte[50];
            // The reply holds 50-byte fields starting at offset 6: bytes 6–55, 56–105, 106–155 and
            // 156–205. ASCII decoding keeps any trailing zero bytes as characters.
            byte[] ttemp = getResult.data;
            Array.Copy(ttemp, 6, oemphone1, 0, 50);
            Array.Copy(ttemp, 56, oemphone2, 0, 50);
            Array.Copy(ttemp, 106, oemwebsite, 0, 50);
            Array.Copy(ttemp, 156, oemwechat, 0, 50);
            GlobalStatus.setOEMphoneNum1 = Encoding.ASCII.GetString(oemphone1);
            GlobalStatus.setOEMphoneNum2 = Encoding.ASCII.GetString(oemphone2);
            GlobalStatus.setOEMwebsite = Encoding.ASCII.GetString(oemwebsite);
        }
    }
}
