namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// An exchange rate of a day.
    /// </summary>
    public class ExchangeRate
    {
        public string standarddate { get; set; }
        public string currencytype { get; set; }
        public string tocurrencytype { get; set; }
        public double rate { get; set; }
    }
}
