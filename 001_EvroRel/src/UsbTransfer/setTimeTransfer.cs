/*
 * Sets the bill counter's clock by writing one YTPAF_CMD_SET_TIME_REQ frame.
 */
using System;
using System.Text;
using EvroRel.Common.DataBeans;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class setTimeTransfer : BillCounterTransferBase
    {
        public setTimeTransfer(wrBillCounter bc)
            : base(bc)
        {

        }

        /// <summary>
        /// The payload is seven bytes: the year in two bytes, then month, day, hour, minute and
        /// second in one byte each. Each of those is the lowest byte of its int, so values above
        /// 255 wrap. No reply is awaited: true only means the frame was fully written, and
        /// TransferLock keeps the write apart from other exchanges.
        /// </summary>
        public bool transfer(int year, int mon, int day, int hour, int min, int sec)
        {
            byte[] tmpBytes = new byte[7];
            Array.Copy(BitConverter.GetBytes(year),0,tmpBytes,0,2);
            Array.Copy(BitConverter.GetBytes(mon), 0, tmpBytes, 2, 1);
            Array.Copy(BitConverter.GetBytes(day), 0, tmpBytes, 3, 1);
            Array.Copy(BitConverter.GetBytes(hour), 0, tmpBytes, 4, 1);
            Array.Copy(BitConverter.GetBytes(min), 0, tmpBytes, 5, 1);
            Array.Copy(BitConverter.GetBytes(sec), 0, tmpBytes, 6, 1);

            byte[] cmd = this.generateCmd((int)FRAME_LENGTH.YTPAF_CMD_SET_TIME_REQ, (int)CMD.YTPAF_CMD_SET_TIME_REQ, tmpBytes);

            //send time set req
            //mutex
            lock (this.myBillCounter.TransferLock)
            {
                if (this.myBillCounter.writeCmd(cmd) == false)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
