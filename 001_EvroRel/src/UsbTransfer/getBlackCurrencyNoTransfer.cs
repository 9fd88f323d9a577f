using System;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class getBlackCurrencyNoTransfer : statusTransfer
    {
        public getBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_GET_BLACKNO, 800, true)
        {
        }

        /// <summary>
        /// Asks for blacklist entry index (from 1) as a u16 payload. The reply has status 0 at
        /// offset 6 when the entry exists, then the number as 15 ASCII bytes at offset 8, padding
        /// kept.
        /// </summary>
        public bool transfer(int index, out string no)
        {
            no = null;
            Frame result = request(12, BitConverter.GetBytes((ushort)index));
            if (result == null || BitConverter.ToUInt16(result.data, 6) != 0)
            {
                return false;
            }
            no = System.Text.Encoding.ASCII.GetString(result.data, 8, 15);
            return true;
        }
    }
}
