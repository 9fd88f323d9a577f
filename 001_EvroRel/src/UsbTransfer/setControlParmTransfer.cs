using System;

namespace EvroRel.UsbTransfer
{
    public class setControlParmTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;

        public setControlParmTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_SET_CONTROLPARM, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_SET_CONTROLPARM);
        }

        /// <summary>
        /// 设置控制参数: type is the category (0 main control, 1 switches, 2 image sensitivity)
        /// as a u16, followed by the 12 parameter bytes indexed by parameter number.
        /// </summary>
        public bool transfer(int type, byte[] parm)
        {
            if (parm == null || parm.Length > 12)
            {
                return false;
            }
            byte[] data = new byte[14];
            Array.Copy(BitConverter.GetBytes((ushort)type), 0, data, 0, 2);
            Array.Copy(parm, 0, data, 2, parm.Length);

            byte[] cmdt = generateCmd(24, (int)Commands.CMD_SET_CONTROLPARM, data);
            if (myBillCounter.isBusy)
            {
                return false;
            }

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

            return BitConverter.ToUInt16(this.getResult.data, 6) == 0;
        }
    }
}
