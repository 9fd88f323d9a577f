using com.calmenex.syririo.client.ws;

namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The answer of the HTTP heartbeat (JSON): "0" in errorCode and the commands for the client.
    /// </summary>
    public class heartBeatResAdapter
    {
        public string errorCode { get; set; }
        public string errorMsg { get; set; }
        public command[] cmdList { get; set; }
    }
}
