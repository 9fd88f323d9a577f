namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Today's weather of a place.
    /// </summary>
    public class WeatherInfo
    {
        public WeatherInfo(string province, string city, string county)
        {
            Province = province;
            City = city;
            County = county;
        }

        public string Province { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Temp { get; set; }
        public string Condition { get; set; }
        public string IconUri { get; set; }
        public string UriCode { get; set; }
        public int skyCode { get; set; }
    }
}
