/*
 * Asks the bill counter for the teller name and returns it as text. It returns null when the
 * request cannot be written or when wait gives up after timeOut without a
 * CMD_READ_TELLERNAME_RESP.
 */
using System;
using System.Text;

namespace EvroRel.UsbTransfer
{
    public class checkTellerTransfer:BillCounterTransferBase
    {
        public checkTellerTransfer(EvroRel.Common.wrBillCounter bc):base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_READ_TELLERNAME_RESP, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_READ_TELLERNAME_RESP);
        }

        private const int timeOut = 300;

        public string transfer()
        {
            byte[] myCmd = generateCmd(522, (int)Commands.CMD_READ_TELLERNAME, null);
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(myCmd))
                {
                    return null;
                }
                if (!wait(timeOut))
                {
                    return null;
                }
            }
            // The name is the 20 bytes from offset 6 of the reply, read as ASCII with every NUL
            // removed, so "AB" followed by 18 zero bytes gives "AB".
            byte[] tmpData=new byte[20];
            Array.Copy(getResult.data, 6, tmpData, 0, 20);
            string ret = Encoding.ASCII.GetString(tmpData).Replace("\0", "");
            return ret;
        }
    }
}
