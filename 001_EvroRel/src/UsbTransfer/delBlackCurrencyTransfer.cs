namespace EvroRel.UsbTransfer
{
    public class delBlackCurrencyTransfer : statusTransfer
    {
        public delBlackCurrencyTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_DEL_BLACKNO, 800, true)
        {
        }

        /// <summary>
        /// 删除黑名单货币编号: the device answers status 0 when it held the number and removed it.
        /// </summary>
        public bool transfer(string no)
        {
            byte[] data = noPayload(no);
            return data != null && send(23, data);
        }
    }
}
