using System;

namespace EvroRel.UsbTransfer
{
    public class getBlackListNoTransfer : BillCounterTransferBase
    {
        const int timeOut = 800;

        public getBlackListNoTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_GET_BLACKLIST_NUM, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_GET_BLACKLIST_NUM);
        }

        /// <summary>
        /// 获取黑名单数量: the count is the u16 at reply offset 6.
        /// </summary>
        public bool transfer(out int num)
        {
            num = 0;
            byte[] tempCmd = generateCmd(12, (int)Commands.CMD_GET_BLACKLIST_NUM, null);
            if (myBillCounter.isBusy)
            {
                return false;
            }

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(tempCmd))
                {
                    return false;
                }
                if (!wait(timeOut))
                {
                    return false;
                }
            }
            num = BitConverter.ToUInt16(getResult.data, 6);
            return true;
        }
    }
}
