using System;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class addBlackCurrencyNoTransfer : statusTransfer
    {
        public addBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : this(bc, (int)Commands.CMD_ADD_BLACKNO)
        {
        }

        protected addBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc, int cmd)
            : base(bc, cmd, 800, true)
        {
        }

        /// <summary>
        /// 添加黑名单货币编号. On a refusal err is the reason the device gives at reply offset 8
        /// (0 bad format, 1 list full); a number longer than 13 bytes is a bad format without
        /// asking; -1 means no answer.
        /// </summary>
        public bool transfer(string no, out int err)
        {
            err = -1;
            byte[] data = noPayload(no);
            if (data == null)
            {
                err = 0;
                return false;
            }
            Frame result = request(23, data);
            if (result == null)
            {
                return false;
            }
            if (BitConverter.ToUInt16(result.data, 6) != 0)
            {
                err = BitConverter.ToUInt16(result.data, 8);
                return false;
            }
            return true;
        }
    }
}
