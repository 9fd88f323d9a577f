namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A counted note as stored in the currency count table.
    /// </summary>
    public class MoneyInfoDB
    {
        public string Date { get; set; }
        public string MachineId { get; set; }
        public int AlarmId { get; set; }
        public int BatchNo { get; set; }
        public string CurrencyNO { get; set; }
        public uint CurrencyType { get; set; }
        public ushort CurrencyValue { get; set; }
        public string BusinessType { get; set; }
        public string RealMoney { get; set; }
        public string CurrencyVersion { get; set; }
        public string OperatorID { get; set; }
        public string UploadFlg { get; set; }
        public string SensorData { get; set; }
    }
}
