namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A place found by the foreign weather service.
    /// </summary>
    public class Location
    {
        public string City { get; set; }
        public string Country { get; set; }
        public string FullName { get; set; }
        public string State { get; set; }
        public string LocationCode { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int? ZipCode { get; set; }
    }
}
