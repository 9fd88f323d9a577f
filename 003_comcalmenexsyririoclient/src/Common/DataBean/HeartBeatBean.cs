namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A command received with the heartbeat.
    /// </summary>
    public class HeartBeatBean
    {
        public long commandid { get; set; }
        public string commandcd { get; set; }
        public string content { get; set; }
        public string machineCode { get; set; }
    }
}
