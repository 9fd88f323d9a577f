namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A counted note as shown in the data search list.
    /// </summary>
    public class DataSearchMoneyInfo : MoneyInfo
    {
    }
}
