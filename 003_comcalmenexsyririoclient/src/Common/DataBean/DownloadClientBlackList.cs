namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the blacklist command (JSON).
    /// </summary>
    public class DownloadClientBlackList
    {
        public string type { get; set; }
        public string flag { get; set; }
        public string packageId { get; set; }
        public string name { get; set; }
        public string prompt { get; set; }
        public string picture { get; set; }
        public string version { get; set; }
        public string[] blacklist { get; set; }
    }
}
