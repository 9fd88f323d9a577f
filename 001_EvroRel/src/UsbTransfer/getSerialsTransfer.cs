using System;
using System.Text;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// Reads the machine number into DeviceMess.DSerial.
    /// </summary>
    public class getSerialsTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public getSerialsTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_GET_SERIALS, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_GET_SERIALS);
        }

        /// <summary>
        /// The number is a 20-byte ASCII field at reply offset 6, padded with NUL or spaces; an
        /// empty one counts as a failure and leaves DSerial unchanged.
        /// </summary>
        public bool transfer()
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_GET_SERIALS, null);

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

            byte[] dataByte = new byte[20];
            Array.Copy(this.getResult.data, 6, dataByte, 0, 20);
            string serial = Encoding.ASCII.GetString(dataByte).Replace("\0", "").Trim();
            if (serial.Length == 0)
            {
                return false;
            }
            DeviceMess.DSerial = serial;
            return true;
        }
    }
}
