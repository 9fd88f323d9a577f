/*
 * Sends a teller table to the counter as four commands written in a fixed order under
 * TransferLock: clear, table, date flag, end flag. It waits for no replies and reports only
 * whether every write succeeded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class syncTellerTransfer : BillCounterTransferBase
    {
        const int timeOut = 800;

        public syncTellerTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1048, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1048);
        }

        public bool transfer(List<tellerInfo> list,string date)
        {
            // A null list or one with more than 16 entries is rejected before anything is sent; an
            // empty list sends an all-zero table.
            if (list == null || list.Count > 16)
            {
                return false;
            }

            // Each record takes 30 bytes: the name at offsets 0–19 and the password at 21–29, with
            // byte 20 left zero. For example, record 2 has its name at 60–79 and its password at
            // 81–89. Sixteen records use 480 of the 512 bytes.
            byte[] data = new byte[512];
            //20 + 1 = 21
            byte[] dataTempName = new byte[21];
            //8 + 1 = 9
            byte[] dataTempPwd = new byte[9];

            Int32 i = 0;

            foreach (tellerInfo ti in list)
            {
                //初始化
                for (int j = 0; j < dataTempName.Length; j++)
                {
                    dataTempName[j] = 0;
                }
                for (int j = 0; j < dataTempPwd.Length; j++)
                {
                    dataTempPwd[j] = 0;
                }

                // A null name or password makes GetBytes throw. Longer values are cut to 20 bytes
                // for the name and 9 for the password.
                byte[] hname = Encoding.ASCII.GetBytes(ti.name);
                byte[] hpwd = Encoding.ASCII.GetBytes(ti.password);

                int len1 = hname.Length > dataTempName.Length ? dataTempName.Length : hname.Length;
                int len2 = hpwd.Length > dataTempPwd.Length ? dataTempPwd.Length : hpwd.Length;

                Array.Copy(hname, 0, dataTempName, 0, len1);
                Array.Copy(hpwd, 0, dataTempPwd, 0, len2);

                Array.Copy(dataTempName, 0, data, i * 30, 20);
                Array.Copy(dataTempPwd, 0, data, i * 30 + 21, 9);

                i++;
            }

            byte[] tempCmd = generateCmd(0x020a, 0x1048, data);
            // The first failing write returns false and skips the rest, so the device can be left
            // cleared but not refilled.
            lock (myBillCounter.TransferLock)
            {
                if(!clrTellerInfo())
                {
                    return false;
                }
                if (!myBillCounter.writeCmd(tempCmd))
                {
                    return false;
                }
                if (!sendSyncFlag(date))
                {
                    return false;
                }
                if (!sendOverFlag())
                {
                    return false;
                }
            }

            return true;
        }

        public bool sendSyncFlag(string date)
        {
            // The date is sent as ASCII; anything over 512 bytes is rejected without being
            // written.
            byte[] data = Encoding.ASCII.GetBytes(date);
            if (data.Length > 512)
            {
                return false;
            }

            byte[] tempCmd = generateCmd(0x020a, 0x1047, data);
            if (!myBillCounter.writeCmd(tempCmd))
            {
                return false;
            }

            return true;
        }

        public bool sendOverFlag()
        {
            byte[] tempCmd = generateCmd(0x020a, 0x1049, null);
            if (!myBillCounter.writeCmd(tempCmd))
            {
                return false;
            }

            return true;

        }

        public bool clrTellerInfo()
        {
            byte[] tempCmd = generateCmd(0x020a, 0x1045, null);

            if (!myBillCounter.writeCmd(tempCmd))
            {
                return false;
            }

            return true;
        }
    }
}
