/*
 * Reads the counter's control parameters category by category, as a lazy sequence with one item
 * per parameter. The constructor registers for this command's replies and Dispose unregisters
 * them, so one instance at a time should own the code. Each category is written and waited for
 * under the counter's transfer lock.
 */
using System;
using System.Collections.Generic;
using EvroRel.Common.DataBeans;

namespace EvroRel.UsbTransfer
{
    public class getControlParmsTransfer : BillCounterTransferBase
    {
        private const int timeOut = 800;
        // 0 主控参数, 1 开关设置, 2 图像灵敏度
        private const int categoryCount = 3;
        private const int parmCount = 12;

        public getControlParmsTransfer(EvroRel.Common.wrBillCounter bc)
            : base(bc)
        {
            myBillCounter.registCmd((int)Commands.CMD_GET_CONTROLPARM, this);
        }

        public override void Dispose()
        {
            myBillCounter.unRegistCmd((int)Commands.CMD_GET_CONTROLPARM);
        }

        private bool lastResult;
        public bool getLastResult
        {
            get { return lastResult; }
        }

        /// <summary>
        /// Reads the three categories one request each (category u16 as payload); the reply
        /// holds the 12 parameter bytes at offset 8. Yields one item per parameter; lastResult is
        /// true once all three categories arrived.
        /// </summary>
        public IEnumerable<GetContralParamValue> transfer()
        {
            lastResult = false;
            // When the counter is busy, nothing is yielded and lastResult stays false.
            if (myBillCounter.isBusy)
            {
                yield break;
            }
            // A full read gives 3 × 12 = 36 items.
            for (int category = 0; category < categoryCount; category++)
            {
                byte[] cmdt = generateCmd(12, (int)Commands.CMD_GET_CONTROLPARM, BitConverter.GetBytes((ushort)category));
                byte[] data;
                lock (myBillCounter.TransferLock)
                {
                    if (!myBillCounter.writeCmd(cmdt))
                    {
                        yield break;
                    }
                    if (!wait(timeOut))
                    {
                        yield break;
                    }
                    // The reply is taken inside the lock, but items are yielded after it, so a
                    // slow consumer does not hold the lock.
                    data = getResult.data;
                }
                for (int i = 0; i < parmCount; i++)
                {
                    GetContralParamValue item = new GetContralParamValue();
                    item.Currentcount = category;
                    item.ParamNum = i;
                    // Parameter i is the byte at offset 8 + i; for example, parameter 11 is
                    // data[19].
                    item.ParamValue = data[8 + i];
                    yield return item;
                }
            }
            // This runs only when the caller enumerates to the end, so stopping early leaves
            // lastResult false.
            lastResult = true;
        }
    }
}
