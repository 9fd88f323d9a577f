/*
 * Switches the device into or out of RGB mode by sending command 0x1101 with a two-byte mode
 * value: 0x0305 to enter and 0 to leave. It registers no reply code and never waits, so true only
 * means the busy check passed and the write succeeded.
 */
using System;
using System.Text;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class rgbModeSwitch : BillCounterTransferBase
    {

        private const int inRGBmode = 0x0305;
        private const int outRGBmode = 0x000;

        public rgbModeSwitch(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
        }

        /// <summary>
        /// 进入RGB模式
        /// </summary>
        /// <returns></returns>
        public bool inRGBMode()
        {
            byte[] cmd = new byte[2] ;
            // Takes the low two bytes of the int; on a little-endian machine, 0x0305 goes out as
            // 0x05, 0x03.
            Array.Copy(BitConverter.GetBytes(inRGBmode), 0, cmd, 0, 2);
            byte[] cmdT = generateCmd(12,0x1101, cmd);

            if(myBillCounter.isBusy)
            {
                return false ;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdT))
                {
                    return false;
                }

               
            }
            return true;
            
        }

        /// <summary>
        /// 退出RGB模式
        /// </summary>
        public bool outRGBMode()
        {
            byte[] cmd = new byte[2];
            Array.Copy(BitConverter.GetBytes(outRGBmode), 0, cmd, 0, 2);
            byte[] cmdT = generateCmd(12,0x1101, cmd);
            if (myBillCounter.isBusy)
            {
                return false;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdT))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
