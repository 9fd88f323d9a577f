namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The self-check result and versions of the counter, reported to the server.
    /// </summary>
    public class MachineInfo
    {
        public string SelfCheckCode { get; set; }
        public string DSerial { get; set; }
        public string DSP_ver { get; set; }
        public string CTRL_ver { get; set; }
        public string IMG_ver { get; set; }
        public string SOFT_ver { get; set; }
    }
}
