/*
 * Asks the counter how many numbers its blacklist holds, through statusTransfer's request with no
 * payload.
 */
using System;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class getBlackListNoTransfer : statusTransfer
    {
        public getBlackListNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_GET_BLACKLIST_NUM, 800, true)
        {
        }

        /// <summary>
        /// 获取黑名单数量: the count is the u16 at reply offset 6.
        /// </summary>
        public bool transfer(out int num)
        {
            num = 0;
            // A null result means no usable reply, and num then stays 0.
            Frame result = request(12, null);
            if (result == null)
            {
                // Callers must check the return value, since 0 is also a valid count.
                return false;
            }
            num = BitConverter.ToUInt16(result.data, 6);
            return true;
        }
    }
}
