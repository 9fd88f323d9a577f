/*
 * Forwards key events from the device's virtual keyboard to subscribers. Construction registers
 * for command 65535, sends YTPAF_VIRTUAL_KEYBOARD with a first payload byte of 1 and starts a
 * background thread. Dispose sends the same command with 0, unregisters and stops the thread.
 */
using System;
using EvroRel.Common.DataBeans;
using EvroRel.Common;
using System.Threading;

namespace EvroRel.UsbTransfer
{
    public class N21virtualBoardTransfer : BillCounterTransferBase
    {
        public N21virtualBoardTransfer(wrBillCounter bc)
            : base(bc)
        {
            this.myBillCounter.registCmd(65535, this);
            byte[] cmd = { 1, 0 };
            byte[] cmdFrame = this.generateCmd((int)FRAME_LENGTH.YTPAF_VIRTUAL_KEYBOARD, (int)CMD.YTPAF_VIRTUAL_KEYBOARD, cmd);
            this.myBillCounter.writeCmd(cmdFrame);
            listenTheKey = new Thread(this.listen);
            listenTheKey.IsBackground = true;
            listenTheKey.Start();
        }

        public override void Dispose()
        {
            byte[] cmd = { 0, 0 };
            byte[] cmdFrame = this.generateCmd((int)FRAME_LENGTH.YTPAF_VIRTUAL_KEYBOARD, (int)CMD.YTPAF_VIRTUAL_KEYBOARD, cmd);
            this.myBillCounter.writeCmd(cmdFrame);
            this.myBillCounter.unRegistCmd(65535);
            if (!object.ReferenceEquals(this.listenTheKey, null) && this.listenTheKey.IsAlive)
            {
                this.listenTheKey.Abort();
            }
        }

        public delegate void msg(int cmd, byte[] data);
        public event msg msgHandle;

        Thread listenTheKey = null;

        /// <summary>
        /// Loop of the background thread: after each wait it drains every queued frame until
        /// getResult gives null. Frames shorter than 26 bytes are skipped. Otherwise byte 11 is the
        /// key value and bytes 12 to 25 go to subscribers. packageValue is one array reused for
        /// every event, so a subscriber that keeps the data must copy it; with no subscriber the
        /// frame is discarded.
        /// </summary>
        private void listen()
        {
            
            byte[] packageValue = new byte[14];
            while (true)
            {
                this.wait();
                while (true)
                {
                    Frame frameValue = this.getResult;
                    if (frameValue == null)
                    {
                        break;
                    }
                    if (frameValue.data == null || frameValue.data.Length < 12 + 14)
                    {
                        continue;
                    }
                    if (this.msgHandle != null)
                    {
                        //key command get
                        int keyValue = frameValue.data[11];
                        Array.Copy(frameValue.data, 12, packageValue, 0, 14);
                        //call subscriber
                        this.msgHandle(keyValue, packageValue);
                    }
                }
            }
        }
    }
}
