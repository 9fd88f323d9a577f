namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An exchange rate of the exchange rate command (JSON).
    /// </summary>
    public class DownloadExchangeRate
    {
        public string exchangerate { get; set; }
        public string exchangedate { get; set; }
        public string localcurrency { get; set; }
        public string fractionalcurrent { get; set; }
    }
}
