/*
 * Blacklist clear: it only picks the command code and arguments statusTransfer works with.
 */
namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 清除黑名单
    /// </summary>
    public class blankBlackListTransfer : statusTransfer
    {
        public blankBlackListTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_BLANK_BLACKLIST, 800, true)
        {
        }
    }
}
