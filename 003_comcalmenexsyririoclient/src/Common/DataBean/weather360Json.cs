namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The forecast of the 360 weather interface (JSON): weather[0] is today.
    /// </summary>
    public class weather360Json
    {
        public weather360Day[] weather { get; set; }
    }

    /// <summary>
    /// The forecast of one day.
    /// </summary>
    public class weather360Day
    {
        public string date { get; set; }
        public weather360Info info { get; set; }
    }

    /// <summary>
    /// Day and night values: [0] the weather code, [2] the temperature.
    /// </summary>
    public class weather360Info
    {
        public string[] day { get; set; }
        public string[] night { get; set; }
    }
}
