namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the software update command (JSON).
    /// </summary>
    public class DownloadSoftwareInfo
    {
        public string version { get; set; }
        public string remark { get; set; }
        public string date { get; set; }
    }
}
