namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A currency of the currency table with its name in the current language.
    /// </summary>
    public class CurrencyInfo
    {
        public string currencytype { get; set; }
        public string currencysymbol { get; set; }
        public string currencycd { get; set; }
        public string oftenusedflag { get; set; }
        public string currencyname { get; set; }
    }
}
