/*
 * Reads a count from the counter with command 0x1022, waiting up to 800 ms. It returns false with
 * num 0 when the counter is busy, the write fails or the reply times out.
 */
using LibUsbDotNet;
using System;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class trendsGetBlackListNoTransfer : BillCounterTransferBase
    {
        const int timeOut = 800;

        public trendsGetBlackListNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1022, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1022);
        }
        public bool transfer(out int num) 
        {
            num = 0;
            byte[] tempCmd = generateCmd(0x0c,0x1022, null);
            // A busy counter makes the call fail at once, without taking the lock or waiting.
            if (myBillCounter.isBusy)
            {
                return false;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(tempCmd))
                {
                    return false;
                }
                if (!wait(timeOut))
                {
                    return false;
                }
            }
            //解析
            byte[] temp = new byte[2];
            // The count is the two bytes at offsets 6–7, read as UInt16 in host byte order; on a
            // little-endian host the bytes 0x2C, 0x01 give 300.
            Array.Copy(getResult.data, 6, temp, 0, 2);
            num = BitConverter.ToUInt16(temp, 0);

            return true;
        }
    }
}
