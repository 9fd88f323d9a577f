/*
 * Sends a text string to the device as one 1008-byte packet under command 0x1008, then waits up to
 * 500 ms for a reply whose status word must be zero.
 */
using System;
using System.Linq;
using System.Text;
using EvroRel.Common;

namespace EvroRel.UsbTransfer
{
    public class txtAdvertisingTransfer : BillCounterTransferBase
    {
        public txtAdvertisingTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd(0x1008, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd(0x1008);
        }

        /// <summary>
        /// 传输文本数据
        /// </summary>
        /// <param name="adv"></param>
        /// <returns></returns>
        public bool transfer(string adv, int foreground, int background)
        {

            // Packet layout: bytes 0-1 hold the packet count, 2-3 the text length, 4-1003 the
            // text, 1004-1005 the foreground value and 1006-1007 the background value.
            byte[] temp = new byte[1008];

            // Encoding.Default follows the platform's default encoding, so the same text can yield
            // a different byte count on another system.
            byte[] stringbyte = Encoding.Default.GetBytes(adv);

            // The cut is at 1000 bytes, not characters: a 1200-byte text sends only its first 1000
            // bytes, with length field 0xE8, 0x03.
            int textLength = Math.Min(stringbyte.Length, 1000);

            #region 内存拷贝
            Array.Copy(stringbyte, 0, temp, 4, textLength);//文本信息

            Array.Copy(BitConverter.GetBytes(textLength), 0, temp, 2, 2);//文本信息长度

            Array.Copy(BitConverter.GetBytes(0), 0, temp, 0, 2);//分包计数

            Array.Copy(BitConverter.GetBytes(foreground), 0, temp, 1004, 2);//前景字体属性，暂时未用

            Array.Copy(BitConverter.GetBytes(background), 0, temp, 1006, 2);//背景字体属性，暂时未用

            // 1018 is the 1008-byte payload plus 10.
            byte[] cmdt = generateCmd(1018, 0x1008, temp);
            #endregion

            byte[] returndata;

            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdt))
                {
                    return false;
                }

                if (!wait(500))
                {
                    return false;
                }
            }

            returndata = new byte[2];

            Array.Copy(getResult.data, 6, returndata, 0, 2);

            // Nonzero status at reply offsets 6 and 7 means the device rejected the text.
            if (BitConverter.ToUInt16(returndata, 0) != 0)
            {
                return false;
            }

            return true;
        }
    }
}
