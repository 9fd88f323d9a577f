/*
 * Fake-note alert; all its behaviour comes from statusTransfer with this command code.
 */
namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 假币报警
    /// </summary>
    public class fakeNoteTipTransfer : statusTransfer
    {
        /// <summary>
        /// It passes 300 and false, where the blacklist transfers pass 800 and true.
        /// </summary>
        public fakeNoteTipTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_FAKENOTE_TIP, 300, false)
        {
        }
    }
}
