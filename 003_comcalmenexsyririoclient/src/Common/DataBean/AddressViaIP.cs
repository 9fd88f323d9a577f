namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The address found for the client's IP address.
    /// </summary>
    public class AddressViaIP
    {
        public string province { get; set; }
        public string city { get; set; }
        public string district { get; set; }
    }
}
