namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A counted note as shown in the lists.
    /// </summary>
    public class MoneyInfo
    {
        public string Number { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string DateTime { get; set; }
        public string CurrencyType { get; set; }
        public string CurrencyValue { get; set; }
        public string BusinessType { get; set; }
        public string CurrencyNO { get; set; }
        public string RealMoney { get; set; }
        public string WaringCode { get; set; }
        public string OperatorID { get; set; }
    }
}
