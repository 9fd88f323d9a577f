using System;

namespace EvroRel.UsbTransfer
{
    public class simulateKeyTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;

        public simulateKeyTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_SIMULATE_KEY, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_SIMULATE_KEY);
        }

        /// <summary>
        /// 模拟按键: the key code (myEnums.KeyType) goes as a u16 payload; the device answers
        /// status 0 once it took the key.
        /// </summary>
        public bool transfer(int key)
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_SIMULATE_KEY, BitConverter.GetBytes((ushort)key));

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdt))
                {
                    return false;
                }

                if (!wait(timeOut))
                {
                    return false;
                }
            }

            byte[] resultByte = new byte[2];
            Array.Copy(this.getResult.data, 6, resultByte, 0, 2);
            return BitConverter.ToUInt16(resultByte, 0) == 0;
        }
    }
}
