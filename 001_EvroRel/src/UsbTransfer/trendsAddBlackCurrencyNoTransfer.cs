namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 趋势历史数据添加黑名单货币编号: as addBlackCurrencyNoTransfer, into the trends list.
    /// </summary>
    public class trendsAddBlackCurrencyNoTransfer : addBlackCurrencyNoTransfer
    {
        public trendsAddBlackCurrencyNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_TRENDS_ADD_BLACKNO)
        {
        }
    }
}
