/*
 * Asks the bill counter for a currency name by number and decodes ten ASCII bytes of the reply
 * frame as that name.
 */
#region 遗留代码

using System;
namespace EvroRel.UsbTransfer
{
    public class trendsGetBlackCurrencyNoTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public trendsGetBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1023, this);
        }
        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1023);
        }
        /// <summary>
        /// num goes out as its four BitConverter bytes in host order; returns false with a null
        /// name if the counter is busy, the write fails or nothing returns within 800 ms.
        /// </summary>
        public bool transfer(int num,out string currencyName)
        {
            currencyName = null;
            byte[] bnum = BitConverter.GetBytes(num);

            byte[] cmdBuffer = generateCmd(0x0c, 0x1023,bnum);
            if (myBillCounter.isBusy)
                return false;

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdBuffer))
                    return false;

                if (!wait(timeOut))
                    return false;
            }

            byte[] buffer = new byte[10];
            // Bytes 6 to 15 become the name without trimming, so unused zero bytes stay in the
            // string as '\0' characters.
            Array.Copy(getResult.data, 6, buffer, 0, 10);

            currencyName = System.Text.Encoding.ASCII.GetString(buffer);

            return true;
        }
    }
}
#endregion
