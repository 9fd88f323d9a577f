namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// Today's date and week day, and the day and night forecast of the next three days.
    /// </summary>
    public class WeatherMoreDateInfo
    {
        public string date_y { get; set; }
        public string week { get; set; }
        public string date1 { get; set; }
        public string date2 { get; set; }
        public string date3 { get; set; }
        public string img1 { get; set; }
        public string img2 { get; set; }
        public string img3 { get; set; }
        public string img4 { get; set; }
        public string img5 { get; set; }
        public string img6 { get; set; }
        public string temp1 { get; set; }
        public string temp2 { get; set; }
        public string temp3 { get; set; }
        public string temp4 { get; set; }
        public string temp5 { get; set; }
        public string temp6 { get; set; }
    }
}
