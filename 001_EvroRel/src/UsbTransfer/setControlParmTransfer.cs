using System;

namespace EvroRel.UsbTransfer
{
    public class setControlParmTransfer : statusTransfer
    {
        public setControlParmTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_SET_CONTROLPARM, 800, true)
        {
        }

        /// <summary>
        /// 设置控制参数: type is the category (0 main control, 1 switches, 2 image sensitivity)
        /// as a u16, followed by the 12 parameter bytes indexed by parameter number.
        /// </summary>
        public bool transfer(int type, byte[] parm)
        {
            byte[] data = new byte[14];
            Array.Copy(BitConverter.GetBytes((ushort)type), 0, data, 0, 2);
            Array.Copy(parm, 0, data, 2, parm.Length);
            return send(24, data);
        }
    }
}
