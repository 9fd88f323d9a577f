namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A value-added function (currency, language or voice item) and its order state.
    /// </summary>
    public class SpecificFunction
    {
        public string specificfunctiontype { get; set; }
        public string itemtype { get; set; }
        public string messagecontent { get; set; }
        public string orderstatus { get; set; }
        public string orderno { get; set; }
        public string orderdate { get; set; }
        public string itemiconname { get; set; }
        public string commandid { get; set; }
        public int Code { get; set; }
    }
}
