namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the upload switch command (JSON): "on" turns an upload on.
    /// </summary>
    public class currencyUploadSwitch
    {
        public string detailSwitch { get; set; }
        public string summarySwitch { get; set; }
    }
}
