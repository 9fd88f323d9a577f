/*
 * Asks the bill counter to play a sound by writing one YTPAF_CMD_AUDIO_PLAY frame.
 */
using System;
using System.Text;
using EvroRel.Common.DataBeans;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class voiceTypeTransfer : BillCounterTransferBase
    {
        public voiceTypeTransfer(wrBillCounter bc)
            : base(bc)
        {

        }

        /// <summary>
        /// Has nothing to undo, since this transfer registers no command.
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// type becomes a two-byte payload. The result of writeCmd is ignored, so a failed write is
        /// not reported to the caller.
        /// </summary>
        public void transfer(ushort type)
        {
            byte[] tmpBytes = BitConverter.GetBytes(type);
            byte[] cmd = this.generateCmd((int)FRAME_LENGTH.YTPAF_CMD_AUDIO_PLAY, (int)CMD.YTPAF_CMD_AUDIO_PLAY, tmpBytes);

            //mutex
            lock (this.myBillCounter.TransferLock)
            {
                this.myBillCounter.writeCmd(cmd);
            }
        }
    }
}
