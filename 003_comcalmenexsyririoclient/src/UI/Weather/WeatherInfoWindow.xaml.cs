/*
 * Opens a detail window beside an anchor point and fills it with the current conditions and a
 * three-day forecast. The constructor positions the window and loads weekday names. Window_Loaded
 * then reads the static data held by WeatherQuery, turns the feed's weekday into an index with
 * WeekToNum, and binds the assembled WeatherDetail to myWeather. Mouse enter and leave toggle
 * canClose.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common;

namespace com.calmenex.syririo.client.UI.Weather
{
    /// <summary>
    /// WeatherInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WeatherInfoWindow : Window
    {
        // 星期
        string[] week;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public WeatherInfoWindow(double top, double left)
        {
            InitializeComponent();
            // 判断 pin 是否大于屏幕像素
            if (left+890.0+264.0>SystemParameters.PrimaryScreenWidth)
            {
                this.Left = left-249.0;
            }
            else
            {
                this.Left = left+890.0;
            }
            this.Top = top-10.0;
            
            // Slots 0 to 6 are filled from resource lookups of the Consts.WEEKDAT entries and are
            // indexed by numbers from WeekToNum; slot 7 is set to an empty string.
            week = new string[8];
            week[7]=string.Empty;
            for (int i = 0; i < 7; i++)
            {
                week[i] = ConvertUtils.GetResource(Consts.WEEKDAT[i]);
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any failure, such as a code that int.Parse rejects or missing feed data, ends in the
            // empty catch, so the window opens without this DataContext.
            try
            {
                // 预报天气
                WeatherMoreDate weatherData = WeatherQuery.dateWeather;
                // 实时天气
                WeatherInfo cityWeather = WeatherQuery.WeatherInfo;
                
                
                // 当前
                WeatherDetail wr = new WeatherDetail();
                wr.City = cityWeather.City;
                wr.SkyCondition = cityWeather.Condition;
                wr.Temperature = cityWeather.Temp;
                wr.skyCode = cityWeather.skyCode;
                // Forecast n (1 to 3) takes its label from week[(n + WeekToNum(week)) % 7]; if the
                // feed reports friday (4), the three days use slots 5, 6 and 0. The image fields
                // used are img1, img3 and img5, and in each temperature pair the first value goes
                // to the high and the second to the low.
                wr.Forecast = new List<ForCastdata>();
                // 预告1
                wr.Forecast.Add(new ForCastdata { skyCode = int.Parse(weatherData.weatherinfo.img1), DayOfWeek = week[(1 + this.WeekToNum(weatherData.weatherinfo.week)) % 7], HighTemperatureString = weatherData.weatherinfo.temp1, LowTemperatureString = weatherData.weatherinfo.temp2 });
                // 预告2
                wr.Forecast.Add(new ForCastdata { skyCode = int.Parse(weatherData.weatherinfo.img3), DayOfWeek = week[(2 + this.WeekToNum(weatherData.weatherinfo.week)) % 7], HighTemperatureString = weatherData.weatherinfo.temp3, LowTemperatureString = weatherData.weatherinfo.temp4 });
                // 预告3
                wr.Forecast.Add(new ForCastdata { skyCode = int.Parse(weatherData.weatherinfo.img5), DayOfWeek = week[(3 + this.WeekToNum(weatherData.weatherinfo.week)) % 7], HighTemperatureString = weatherData.weatherinfo.temp5, LowTemperatureString = weatherData.weatherinfo.temp6 });
                this.myWeather.DataContext = wr;
            }
            catch
            {
                // 异常不做任何处理
            }
        }

        /// <summary>
        /// 星期转换
        /// </summary>
        /// <param name="s">星期参数</param>
        /// <returns>数据值</returns>
        private int WeekToNum(string s)
        {
            // Matching ignores case for the English names. Monday through Sunday map to 0 through
            // 6, and anything unrecognised returns 7; a null argument makes ToLower throw, which
            // the catch in Window_Loaded absorbs.
            switch (s.ToLower())
            {
                case "星期一":
                case "monday":
                    return 0;
                case "星期二":
                case "tuesday":
                    return 1;
                case "星期三":
                case "wednesday":
                    return 2;
                case "星期四":
                case "thursday":
                    return 3;
                case "星期五":
                case "friday":
                    return 4;
                case "星期六":
                case "saturday":
                    return 5;
                case "星期日":
                case "sunday":
                    return 6;
                default:
                    // 不存在，返回错误值
                    return 7;
            }
        }

        /// <summary>
        /// canClose is false while the pointer is inside the window and true after it leaves;
        /// within this class it is only ever set, never read.
        /// </summary>
        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            canClose = false;
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            canClose = true;
        }

        public bool canClose = true;
    }
}
