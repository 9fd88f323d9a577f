namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The keys of the country, province and city whose parts are asked for.
    /// </summary>
    public class AdministrationPartition
    {
        public string Country { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
    }
}
