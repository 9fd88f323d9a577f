/*
 * Issues CMD_SLEEP_ABANDON as a payload-free statusTransfer request with timeout 300, not refused
 * while the device is busy.
 */
namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 唤醒设备
    /// </summary>
    public class sleepAbandonTransfer : statusTransfer
    {
        public sleepAbandonTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc, (int)Commands.CMD_SLEEP_ABANDON, 300, false)
        {
        }
    }
}
