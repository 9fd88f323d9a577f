using System.Collections.Generic;

namespace EvroRel.UsbTransfer
{
    public class updateVoiceTransfer:BillCounterTransferBase
    {
        public updateVoiceTransfer(EvroRel.Common.wrBillCounter bc):base(bc)
        {
            cmdList = new List<int>();
            cmdList.Add((int)(Commands.CMD_UPDATA_VOICE_RESP));
            cmdList.Add((int)(Commands.CMD_UPDATA_VOICE_END_RESP));
            // Both response codes are routed to this object while it is alive; Dispose must
            // unregister the same list.
            myBillCounter.registCmd(cmdList, this);
        }

        public override void Dispose()
        {
            if (cmdList != null)
            {
                myBillCounter.unRegistCmd(cmdList);
            }
        }

        private bool lastResult;
        private List<int> cmdList;
        public bool getLastResult
        {
            get { return lastResult; }
        }

        /// <summary>
        /// 100000 ms; voice updates are allowed a much longer wait than ordinary queries.
        /// </summary>
        private const int timeOut = 100000;
        private const int protecolLen = 1024;
    }
}
