namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A warning raised for a suspect note.
    /// </summary>
    public class WaringFakeInfo
    {
        public string Number { get; set; }
        public string AlarmID { get; set; }
        public string AlarmName { get; set; }
        public string AlarmType { get; set; }
        public string CurrencyNO { get; set; }
        public bool AutoUpload { get; set; }
        public string selfBlackList { get; set; }
    }
}
