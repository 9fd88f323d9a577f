namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The result of a currency query sent back to the server.
    /// </summary>
    public class CurrencyQueryInfo
    {
        public string tastID { get; set; }
        public string[] wsRes { get; set; }
    }
}
