namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the value-added function command (JSON).
    /// </summary>
    public class DownloadSpecificFunction
    {
        public string orderNumber { get; set; }
        public string mainType { get; set; }
        public string subType { get; set; }
    }
}
