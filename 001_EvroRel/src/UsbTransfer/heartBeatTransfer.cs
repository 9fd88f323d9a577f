using System;
using System.Text;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    /// <summary>
    /// 心跳: polled by UsbServer every 30 ms, and the only feed of the real-time counting data.
    /// Reply layout: 6 state (0 idle, 1 counting), 7 batch end flag, 8 note count n, 9-21 the 13
    /// device parameter levels, 22-41 a teller who logged in on the panel since the last report
    /// (ASCII, empty if none), then n note records of 28 bytes from 42.
    /// </summary>
    public class heartBeatTransfer : BillCounterTransferBase
    {
        private const int timeOut = 300;
        private const int noteOffset = 42;
        private const int noteLength = 28;
        private bool batchEnded;

        public heartBeatTransfer(wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_HEART_BEAT, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_HEART_BEAT);
        }

        /// <summary>
        /// False when the write fails, no report comes in time or the report is too short.
        /// </summary>
        public bool transfer()
        {
            byte[] cmdt = generateCmd(12, (int)Commands.CMD_HEART_BEAT, null);
            Frame result;
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(cmdt))
                {
                    return false;
                }
                if (!wait(timeOut))
                {
                    return false;
                }
                result = getResult;
            }
            byte[] data = result.data;
            int num = data.Length < noteOffset ? 0 : data[8];
            if (data.Length < noteOffset + num * noteLength + 4)
            {
                return false;
            }

            // 空闲时允许下发图片广告
            if (data[6] == 0)
            {
                myBillCounter.countingEvent.Set();
            }
            else
            {
                myBillCounter.countingEvent.Reset();
            }
            setDeviceParameter(data, 9);

            string teller = Encoding.ASCII.GetString(data, 22, 20).Replace("\0", "").Trim();
            if (teller.Length > 0)
            {
                GlobalStatus.setOperator = teller;
            }

            for (int i = 0; i < num; i++)
            {
                ObjectQuene.SetQuene(getMoney(data, noteOffset + i * noteLength));
            }
            // The end of a batch reaches the host once the batch's notes have been taken from
            // ObjectQuene.
            batchEnded |= data[7] == 1;
            if (batchEnded && ObjectQuene.Qcount == 0)
            {
                batchEnded = false;
                GlobalStatus.ReadStop = true;
            }
            return true;
        }

        /// <summary>
        /// Note record: serial 2, value 2, result 4, last count 2, version 1, total 4, number 12,
        /// currency type 1, all little-endian.
        /// </summary>
        private Dmoney getMoney(byte[] data, int offset)
        {
            Dmoney money = new Dmoney();
            Array.Copy(data, offset, money.serial, 0, 2);
            Array.Copy(data, offset + 2, money.curValue, 0, 2);
            Array.Copy(data, offset + 4, money.result, 0, 4);
            Array.Copy(data, offset + 8, money.lastCount, 0, 2);
            Array.Copy(data, offset + 10, money.version, 0, 1);
            Array.Copy(data, offset + 11, money.totalSum, 0, 4);
            Array.Copy(data, offset + 15, money.curNumber, 0, 12);
            Array.Copy(data, offset + 27, money.curType, 0, 1);

            money.CurrencyCountDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            money.CurrencySerialNumber = BitConverter.ToUInt16(money.serial, 0);
            money.CurrencyValue = BitConverter.ToUInt16(money.curValue, 0);
            money.CurrencyWaringCode = BitConverter.ToUInt32(money.result, 0);
            money.LastTotal = BitConverter.ToUInt16(money.lastCount, 0);
            money.CurrencyVersion = money.version[0].ToString();
            money.CurrencyTotal = BitConverter.ToUInt16(money.totalSum, 0);
            money.CurrencyNO = Encoding.ASCII.GetString(money.curNumber).Replace("\0", "").Trim();
            money.CurrencyType = money.curType[0];
            return money;
        }

        /// <summary>
        /// The 13 levels in the order DeviceParameter declares them.
        /// </summary>
        private void setDeviceParameter(byte[] data, int offset)
        {
            DeviceParameter.JIANBIE_LEVEL = data[offset].ToString();
            DeviceParameter.HONGWAI_LEVEL = data[offset + 1].ToString();
            DeviceParameter.ZIGUANG_LEVEL = data[offset + 2].ToString();
            DeviceParameter.ZHONGBIANCI_LEVEL = data[offset + 3].ToString();
            DeviceParameter.FANGSHE_LEVEL = data[offset + 4].ToString();
            DeviceParameter.DUOGUANGPU_LEVEL = data[offset + 5].ToString();
            DeviceParameter.JIUBANHONGWAI_LEVEL = data[offset + 6].ToString();
            DeviceParameter.JIUBANKAIGUAN_LEVEL = data[offset + 7].ToString();
            DeviceParameter.BIANCIDANGWEI_LEVEL = data[offset + 8].ToString();
            DeviceParameter.XIANSHIMOSHI_LEVEL = data[offset + 9].ToString();
            DeviceParameter.jJIABIJISHU_LEVEL = data[offset + 10].ToString();
            DeviceParameter.MONIZHONGCIDANGWEI_LEVEL = data[offset + 11].ToString();
            DeviceParameter.DIANCHAOGONGNENG_LEVEL = data[offset + 12].ToString();
        }
    }
}
