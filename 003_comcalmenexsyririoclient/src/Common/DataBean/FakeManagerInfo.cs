namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A blacklist package or one of its numbers, as shown in the fake note manager.
    /// </summary>
    public class FakeManagerInfo
    {
        public int AlarmID { get; set; }
        public string AlarmName { get; set; }
        public string AlarmPrompt { get; set; }
        public string AlarmType { get; set; }
        public string CurrencyNO { get; set; }
        public string Number { get; set; }
    }
}
