namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An advert of the advert command (JSON).
    /// </summary>
    public class DownloadAdvertInfo
    {
        public string type { get; set; }
        public string content { get; set; }
    }
}
