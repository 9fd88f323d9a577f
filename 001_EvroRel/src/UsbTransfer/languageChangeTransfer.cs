using System;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class languageChangeTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;

        public languageChangeTransfer(wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_CHANGE_LANGUAGE, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_CHANGE_LANGUAGE);
        }

        /// <summary>
        /// 切换语言: nType is the language code of languageQueryTransfer. Once the device accepts
        /// it, GlobalStatus takes the new language.
        /// </summary>
        public bool transfer(int nType)
        {
            byte[] cmd = generateCmd(12, (int)Commands.CMD_CHANGE_LANGUAGE, BitConverter.GetBytes((ushort)nType));
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmd))
                {
                    return false;
                }
                if (!wait(timeOut))
                {
                    return false;
                }
            }
            byte[] t = new byte[2];
            Array.Copy(getResult.data, 6, t, 0, 2);
            if (BitConverter.ToUInt16(t, 0) != 0)
            {
                return false;
            }
            GlobalStatus.setLanguage = nType;
            return true;
        }
    }
}
