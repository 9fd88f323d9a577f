using System;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// A request the device answers under the same code; transfer() and send() read the word at
    /// offset 6 as a status that is 0 on success.
    /// </summary>
    public class statusTransfer : BillCounterTransferBase
    {
        private readonly int cmd;
        private readonly int timeOut;
        private readonly bool refuseBusy;

        /// <param name="refuseBusy">refuse at once while another transfer holds the device busy</param>
        protected statusTransfer(EvroRel.Common.wrBillCounter bc, int cmd, int timeOut, bool refuseBusy)
            : base(bc)
        {
            this.cmd = cmd;
            this.timeOut = timeOut;
            this.refuseBusy = refuseBusy;
            myBillCounter.registCmd(cmd, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(cmd);
        }

        /// <summary>
        /// Sends the request with no payload.
        /// </summary>
        public bool transfer()
        {
            return send(12, null);
        }

        /// <summary>
        /// True when the reply's status word is 0.
        /// </summary>
        protected bool send(int frameLen, byte[] payload)
        {
            Frame result = request(frameLen, payload);
            return result != null && BitConverter.ToUInt16(result.data, 6) == 0;
        }

        /// <summary>
        /// The reply, or null when the device is busy, the write fails or no reply comes in time.
        /// </summary>
        protected Frame request(int frameLen, byte[] payload)
        {
            byte[] cmdt = generateCmd(frameLen, cmd, payload);
            if (refuseBusy && myBillCounter.isBusy)
            {
                return null;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdt))
                {
                    return null;
                }

                if (!wait(timeOut))
                {
                    return null;
                }
            }
            return getResult;
        }

        /// <summary>
        /// A note number as the device takes it: 13 ASCII bytes padded with 0x20, or null when it
        /// is longer.
        /// </summary>
        protected static byte[] noPayload(string no)
        {
            byte[] hno = System.Text.Encoding.ASCII.GetBytes(no);
            if (hno.Length > 13)
            {
                return null;
            }
            byte[] data = new byte[13];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0x20;
            }
            Array.Copy(hno, 0, data, 0, hno.Length);
            return data;
        }
    }
}
