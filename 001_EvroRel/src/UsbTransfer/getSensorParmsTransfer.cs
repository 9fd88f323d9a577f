/*
 * Reads the sensor parameter channels from the bill counter and turns the reply into a list of
 * GetPicParanValue entries. It returns null without sending while isBusy is set. The request is
 * written and awaited under TransferLock, and the reply is parsed after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvroRel.UsbTransfer
{
    public class getSensorParmsTransfer:BillCounterTransferBase
    {
        public getSensorParmsTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_READ_SENSORPARM, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_READ_SENSORPARM);
        }

        private const int timeOut = 500;

        public List<EvroRel.Common.DataBeans.GetPicParanValue> transfer()
        {
            List<EvroRel.Common.DataBeans.GetPicParanValue> ret = new List<EvroRel.Common.DataBeans.GetPicParanValue>();
            byte[] myCmd = generateCmd(12, (int)Commands.CMD_READ_SENSORPARM,null);
            if (myBillCounter.isBusy)
            {
                return null;
            }
            lock (myBillCounter.TransferLock)
            {
                if (!myBillCounter.writeCmd(myCmd))
                {
                    return null;
                }
                if (!wait(timeOut))
                {
                    return null;
                }
            }

            // The reply holds the payload length at offset 6, the entry count at offset 8 and the
            // payload itself from offset 10.
            byte[] data = getResult.data;
            byte[] tmpData = new byte[2];
            Array.Copy(data, 6, tmpData, 0, 2);
            ushort lengthIndex = BitConverter.ToUInt16(tmpData, 0);
            byte[] lengthData = new byte[lengthIndex];
            Array.Copy(data, 10, lengthData, 0, lengthIndex);

            Array.Copy(data, 8, tmpData, 0, 2);
            ushort dataSet = BitConverter.ToUInt16(tmpData, 0);

            int dataIndex=0,length=0;
            try
            {
                // Each entry is an 8-byte header (type at 0, index at 2, value length at 4)
                // followed by its value, and dataIndex adds up the earlier value lengths, so
                // i*8+dataIndex is where the header starts. With value lengths 3 and 5, entry 0
                // has its header at 0 and its value at 8, and entry 1 has its header at 11 and its
                // value at 19.
                for (int i = 0; i < dataSet; i++)
                {
                    EvroRel.Common.DataBeans.GetPicParanValue item = new EvroRel.Common.DataBeans.GetPicParanValue();
                    byte[] Data_Type = new byte[2];
                    System.Array.Copy(lengthData, i * 8 + dataIndex, Data_Type, 0, 2);

                    byte[] Data_Index = new byte[2];
                    System.Array.Copy(lengthData, i * 8 + dataIndex + 2, Data_Index, 0, 2);

                    byte[] Data_Length = new byte[2];
                    System.Array.Copy(lengthData, i * 8 + dataIndex + 4, Data_Length, 0, 2);
                    length = BitConverter.ToUInt16(Data_Length, 0);
                    byte[] Data_value = new byte[length];
                    System.Array.Copy(lengthData, (i+1) * 8 + dataIndex, Data_value, 0, length);
                    dataIndex += length;

                    item.ChannelType = BitConverter.ToUInt16(Data_Type, 0);
                    item.ChannelIndex = BitConverter.ToUInt16(Data_Index, 0);
                    item.ChannelCount = length;
                    // ChannelData lists the value bytes in decimal, separated by commas, for
                    // example "1,2,3"; byteChannelData keeps the raw bytes.
                    item.ChannelData = String.Join(",", Data_value);
                    item.byteChannelData = Data_value;
                    ret.Add(item);
                }
            }
            catch
            {
                // Any copy that runs past the payload, such as an entry count larger than the
                // entries present, ends up here and discards the whole list.
                return null;
            }
            return ret;
        }
    }
}
