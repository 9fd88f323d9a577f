using System;
using System.Threading;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// Base of the A-type transfers: builds request frames and keeps the replies wrBillCounter
    /// routes to it by command code until the transfer reads them.
    /// </summary>
    public class BillCounterTransferBase : IDisposable
    {
        protected wrBillCounter myBillCounter;

        private UsbFrameList resultList = new UsbFrameList();
        private int resultCount;
        private AutoResetEvent resultEvent = new AutoResetEvent(false);

        public BillCounterTransferBase(wrBillCounter bc)
        {
            myBillCounter = bc;
        }

        public virtual void Dispose()
        {
            resultEvent.Close();
        }

        /// <summary>
        /// 组帧: 3C 3C | cmd | frameLen | payload | check | 3E 3E. cmd, frameLen and check are
        /// little-endian u16; the payload is cut or zero-padded to frameLen - 10 bytes; check is
        /// the byte sum of cmd, frameLen and payload.
        /// </summary>
        protected byte[] generateCmd(int frameLen, int cmd, byte[] payload)
        {
            byte[] frame = new byte[frameLen];
            frame[0] = 0x3C;
            frame[1] = 0x3C;
            Array.Copy(BitConverter.GetBytes(cmd), 0, frame, 2, 2);
            Array.Copy(BitConverter.GetBytes(frameLen), 0, frame, 4, 2);
            if (payload != null)
            {
                Array.Copy(payload, 0, frame, 6, Math.Min(payload.Length, frameLen - 10));
            }
            ushort check = 0;
            for (int i = 2; i < frameLen - 4; i++)
            {
                check += frame[i];
            }
            Array.Copy(BitConverter.GetBytes(check), 0, frame, frameLen - 4, 2);
            frame[frameLen - 2] = 0x3E;
            frame[frameLen - 1] = 0x3E;
            return frame;
        }

        /// <summary>
        /// True as soon as a reply is queued, also one that came before the call; false after ms
        /// milliseconds without one.
        /// </summary>
        protected bool wait(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!hasResult)
            {
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0 || !resultEvent.WaitOne(left))
                {
                    return hasResult;
                }
            }
            return true;
        }

        /// <summary>
        /// Waits without a time limit until a reply is queued.
        /// </summary>
        protected bool wait()
        {
            while (!hasResult)
            {
                resultEvent.WaitOne();
            }
            return true;
        }

        private bool hasResult
        {
            get
            {
                lock (resultList)
                {
                    return resultCount > 0;
                }
            }
        }

        /// <summary>
        /// The oldest reply not read yet, or null when none is queued.
        /// </summary>
        protected Frame getResult
        {
            get
            {
                lock (resultList)
                {
                    Frame f = resultList.getFrame();
                    if (f != null)
                    {
                        resultCount--;
                    }
                    return f;
                }
            }
        }

        /// <summary>
        /// Called by wrBillCounter with each frame of a command this transfer registered.
        /// </summary>
        public void setResult(Frame f)
        {
            lock (resultList)
            {
                resultList.setFrame(f);
                resultCount++;
            }
            resultEvent.Set();
        }
    }
}
