/*
 * Cache-clear request; all its behaviour comes from statusTransfer with this command code.
 */
namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 清理缓存
    /// </summary>
    public class clearTempTransfer : statusTransfer
    {
        public clearTempTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_CLEAR_TEMP, 800, true)
        {
        }
    }
}
