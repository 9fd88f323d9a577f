/*
 * Asks the device for its three version strings with command 0x1006. It stores them in the static
 * MACHINEVersion holder for the rest of the program only if all three pass a format check.
 */
using System;
using System.Text;
using EvroRel.UsbTransfer;
using EvroRel.Common;
using System.Text.RegularExpressions;

namespace EvroRel.UsbTransfer
{
    public class getDeviceVersionTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;
        public getDeviceVersionTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1006, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1006);
        }

        public bool transfer()
        {

            byte[] cmdt = generateCmd(12, 0x1006, null);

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


            byte[] dataByte = new byte[10];
            byte[] dataByte1 = new byte[10];
            byte[] dataByte2 = new byte[10];
            EvroRel.Common.DataBeans.Frame readVersion = this.getResult;
            // The three 10-byte ASCII fields sit at offsets 6, 22 and 38, 16 bytes apart.
            Array.Copy(readVersion.data, 6, dataByte, 0, 10);
            Array.Copy(readVersion.data, 22, dataByte1, 0, 10);
            Array.Copy(readVersion.data, 38, dataByte2, 0, 10);
            string str = System.Text.Encoding.ASCII.GetString(dataByte);
            string str1 = System.Text.Encoding.ASCII.GetString(dataByte1);
            string str2 = System.Text.Encoding.ASCII.GetString(dataByte2);
            // Each field must be exactly ten letters or digits after upper-casing. One bad field
            // rejects all three and leaves MACHINEVersion unchanged.
            string strRegex = "^[0-9A-Z]{10}$";
            if (!Regex.IsMatch(str.ToUpper(), strRegex) || !Regex.IsMatch(str1.ToUpper(), strRegex) || !Regex.IsMatch(str2.ToUpper(), strRegex))
            {
                return false;
            }
            // The original text is stored, not the upper-cased copy, so "ab12cd34ef" passes the
            // check and is kept in lower case.
            EvroRel.Common.DataBeans.MACHINEVersion.DSP_ver = str;
            EvroRel.Common.DataBeans.MACHINEVersion.CTRL_ver = str1;
            EvroRel.Common.DataBeans.MACHINEVersion.IMG_ver = str2;

            return true;

        }
    }
}
