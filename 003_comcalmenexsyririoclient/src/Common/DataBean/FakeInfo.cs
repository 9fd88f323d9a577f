namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A suspect note as shown in the search window.
    /// </summary>
    public class FakeInfo : MoneyInfo
    {
    }
}
