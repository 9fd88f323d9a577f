namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The answer of the HTTP heartbeat (JSON): "0" in errorCode and the commands for the client.
    /// </summary>
    public class heartBeatResAdapter
    {
        public string errorCode { get; set; }
        public string errorMsg { get; set; }
        public heartBeatCmd[] cmdList { get; set; }
    }

    /// <summary>
    /// A command of the heartbeat answer.
    /// </summary>
    public class heartBeatCmd
    {
        public long cmdId { get; set; }
        public string cmdCode { get; set; }
        public string cmdBody { get; set; }
        public string machineCode { get; set; }
    }
}
