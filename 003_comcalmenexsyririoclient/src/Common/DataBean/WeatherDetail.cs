using System.Collections.Generic;

namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// The weather shown in the weather window: today's and three forecast columns.
    /// </summary>
    class WeatherDetail
    {
        public string City { get; set; }
        public string Temperature { get; set; }
        public string SkyCondition { get; set; }
        public int skyCode { get; set; }
        public List<UI.Weather.ForCastdata> Forecast { get; set; }
    }
}
