/*
 * Factory-reset request: it only binds the reset command code to statusTransfer, which does the
 * work.
 */
namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 复位: 恢复出厂设置
    /// </summary>
    public class backToInitTransfer : statusTransfer
    {
        public backToInitTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_BACK_TO_INIT, 800, true)
        {
        }
    }
}
