using System;

namespace EvroRel.UsbTransfer
{
    public class simulateKeyTransfer : statusTransfer
    {
        public simulateKeyTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_SIMULATE_KEY, 300, false)
        {
        }

        /// <summary>
        /// 模拟按键: the key code (myEnums.KeyType) goes as a u16 payload.
        /// </summary>
        public bool transfer(int key)
        {
            return send(12, BitConverter.GetBytes((ushort)key));
        }
    }
}
