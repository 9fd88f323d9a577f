namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Body of the currency query command (JSON).
    /// </summary>
    public class CurrencyQuery
    {
        public string taskId { get; set; }
        public string gzhs { get; set; }
        public string queryBeginDate { get; set; }
        public string queryEndDate { get; set; }
        public string queryCnt { get; set; }
    }
}
