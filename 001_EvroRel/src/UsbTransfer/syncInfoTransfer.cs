/*
 * Asks the counter for its current settings with command 0x2008, waits up to 300 ms and copies
 * currency, language and business type into GlobalStatus. On a failed write or a timeout, nothing
 * changes.
 */
using System;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class syncInfoTransfer : BillCounterTransferBase
    {
        const int timeOut = 300;

        public syncInfoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x2008, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x2008);
        }

        public void transfer()
        {
            byte[] tempCmd = generateCmd(0x14, 0x2008, null);
            Frame result;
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
            // The reply is read after the lock is released, from the result left by wait.
            result = getResult;
            Func(result.data);
        }

        private void Func(byte[] data)
        {
            // Each setting is a single byte at offset 13, 14 or 15, copied into a zeroed four-byte
            // buffer. On a little-endian host ToInt32 then gives that byte's value; for example
            // 0x05 at offset 13 gives 5.
            byte[] currencytemp = new byte[4];
            Array.Copy(data, 13, currencytemp, 0, 1);

            byte[] languagetemp = new byte[4];
            Array.Copy(data, 14, languagetemp, 0, 1);

            byte[] busynesstemp = new byte[4];
            Array.Copy(data, 15, busynesstemp, 0, 1);
            int currency = BitConverter.ToInt32(currencytemp, 0);
            // The currency is applied only when it is 1–11, so 0 or 12 leaves the previous value.
            // Language and business type are stored without a check.
            if (currency > 0 && currency < 12)
            {
                GlobalStatus.setCurrencyType = currency;
            }
            GlobalStatus.setLanguage = BitConverter.ToInt32(languagetemp, 0);
            GlobalStatus.setBusynessType = BitConverter.ToInt32(busynesstemp, 0);


        }
    }
}
