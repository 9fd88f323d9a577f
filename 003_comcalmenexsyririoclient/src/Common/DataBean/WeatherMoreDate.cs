namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The forecast of the next days.
    /// </summary>
    public class WeatherMoreDate
    {
        public WeatherMoreDateInfo weatherinfo { get; set; }
        public bool hasData { get; set; }
    }
}
