using System;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class languageChangeTransfer : statusTransfer
    {
        public languageChangeTransfer(wrBillCounter bc)
            : base(bc, (int)Commands.CMD_CHANGE_LANGUAGE, 300, false)
        {
        }

        /// <summary>
        /// 切换语言: nType is the language code of languageQueryTransfer. Once the device accepts
        /// it, GlobalStatus takes the new language.
        /// </summary>
        public bool transfer(int nType)
        {
            if (!send(12, BitConverter.GetBytes((ushort)nType)))
            {
                return false;
            }
            GlobalStatus.setLanguage = nType;
            return true;
        }
    }
}
