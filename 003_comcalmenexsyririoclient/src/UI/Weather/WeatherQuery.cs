/*
 * Keeps the weather TextBlocks and icon updated from a timer. InitWeatherQuery stores the controls
 * and builds the timer without starting it. StartQuery runs one cycle on a background thread, and
 * each cycle stops the timer, runs Query and restarts it. Query shows the configured place names
 * as placeholders, asks WeatherServer for data, then either fills in city, temperature, condition
 * and icon or falls back to place names, and chooses the next interval by the outcome. All state
 * is static, and each control update goes through a Dispatcher because the work runs off the UI
 * thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Controls;
using System.Windows;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Net;
using System.Windows.Media.Imaging;
using com.calmenex.syririo.client.Common.Enums;
using System.Windows.Media.Animation;
using com.calmenex.syririo.client.Common.DataBean;

namespace com.calmenex.syririo.client.UI.Weather
{
    public class WeatherQuery
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Rebuilt on every Query call and read by the UI callbacks that Query queues.
        /// </summary>
        public static WeatherInfo WeatherInfo;
        /// <summary>
        /// 成功退出，更新间隔1小时
        /// weather query interval
        /// </summary>
        private static long QuerySuccessInterval;
        /// <summary>
        /// 失败退出，更新间隔10秒
        /// </summary>
        private static long QueryFailInterval;
        /// <summary>
        /// 7天天气预报
        /// </summary>
        public static WeatherMoreDate dateWeather = new WeatherMoreDate();
        /// <summary>
        /// Decremented once per failed query; after it drops below zero, failures wait the success
        /// interval instead of the retry interval.
        /// </summary>
        private static int retryQueryFailTimes = 5;

        /// <summary>
        /// City
        /// </summary>
        private static TextBlock City;
        /// <summary>
        /// temperature
        /// </summary>
        private static TextBlock Temp;
        /// <summary>
        /// condition
        /// </summary>
        private static TextBlock Condition;
        /// <summary>
        /// weather icon
        /// </summary>
        private static System.Windows.Controls.Image Icon;

        private static StackPanel weatherSP;

        /// <summary>
        /// timer
        /// </summary>
        private static System.Timers.Timer timer;

        public static void InitWeatherQuery(TextBlock city, TextBlock temp,
        TextBlock condition, StackPanel wsp, System.Windows.Controls.Image icon)
        {
            City = city;
            Temp = temp;
            Condition = condition;

            Icon = icon;

            weatherSP = wsp;

            // The configured value, converted with 3600000 as StrToLong's second argument, is
            // raised to at least 1800000 ms (30 minutes).
            QuerySuccessInterval = ConvertUtils.StrToLong(GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_TIME), 3600000);
            QuerySuccessInterval = QuerySuccessInterval > 1800000 ? QuerySuccessInterval : 1800000;
            QueryFailInterval = 10000;

            timer = new System.Timers.Timer();
            // The timer isn't started here; StartQuery runs the first cycle and timer_Elapsed
            // starts the timer afterward.
            timer.Interval = QueryFailInterval;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        public static void StartQuery()
        {

            // The first cycle runs on a background thread so the caller doesn't wait on the web
            // request, and IsBackground keeps that thread from holding the process open.
            ThreadStart ts = new ThreadStart(() =>
            {
                timer_Elapsed(null, null);
            });

            Thread thread = new Thread(ts);
            thread.IsBackground = true;
            thread.Start();
        }
        static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping during Query keeps cycles from overlapping when a request outlasts the
            // interval; Start then uses the interval Query just set.
            timer.Stop();

            Query();

            timer.Start();
        }
        public static void Query()
        {
            try
            {
                WeatherInfo = new WeatherInfo(GlobalsVars.ProvinceName, GlobalsVars.CityName, GlobalsVars.DistrictName);
                WeatherInfo.City = ConvertUtils.transWeatherDistrict(WeatherInfo.City, WeatherInfo.County);

                // BeginInvoke queues the placeholders without waiting, so the web query below goes
                // ahead meanwhile.
                City.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // 城市，天气，温度字体出现的默认设置
                        City.FontSize = 16;
                        Temp.FontSize = 12;
                        Condition.FontSize = 16;


                        // Names longer than five characters are cut to their first five; the
                        // district limit below is six.
                        if (GlobalsVars.ProvinceName.Length > 5)
                        {
                            City.Text = GlobalsVars.ProvinceName.Substring(0, 5);
                        }
                        else
                        {
                            City.Text = GlobalsVars.ProvinceName;
                        }

                        // Provinces listed in dicDISTRICT_2_CITY show the district in the second
                        // box and leave the temperature box empty; others show city and district.
                        if (!Consts.dicDISTRICT_2_CITY.Contains(GlobalsVars.ProvinceName))
                        {
                            if (GlobalsVars.CityName.Length > 5)
                            {
                                Condition.Text = GlobalsVars.CityName.Substring(0, 5);
                            }
                            else
                            {
                                Condition.Text = GlobalsVars.CityName;
                            }

                            if (GlobalsVars.DistrictName.Length > 6)
                            {
                                Temp.Text = GlobalsVars.DistrictName.Substring(0, 6);
                            }
                            else
                            {
                                Temp.Text = GlobalsVars.DistrictName;
                            }
                        }
                        else
                        {
                            if (GlobalsVars.DistrictName.Length > 5)
                            {
                                Condition.Text = GlobalsVars.DistrictName.Substring(0, 5);
                            }
                            else
                            {
                                Condition.Text = GlobalsVars.DistrictName;
                            }

                            Temp.Text = string.Empty;

                        }

                        Icon.Source = null;
                    }
                    catch { }
                }));

                WeatherServer ws = new WeatherServer();
                // Success switches the timer to the long interval; the result update uses Invoke,
                // so the worker waits until the controls are filled.
                if (ws.Query(WeatherInfo, dateWeather))
                {
                    timer.Interval = QuerySuccessInterval;

                    Icon.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {

                            string city = WeatherInfo.City;
                            // For listed provinces the shown city is province plus district rather
                            // than the name produced by transWeatherDistrict.
                            if (Consts.dicDISTRICT_2_CITY.Contains(GlobalsVars.ProvinceName))
                            {
                                city = GlobalsVars.ProvinceName + GlobalsVars.DistrictName;
                            }

                            // Longer names drop to font 12 and are cut to seven characters, so a
                            // nine-character name keeps its first seven.
                            if (city.Length > 5)
                            {
                                City.FontSize = 12;
                                City.Text = city.Length > 7 ? city.Substring(0, 7) : city;
                            }
                            else
                            {
                                City.FontSize = 16;
                                City.Text = city;
                            }

                            Temp.FontSize = 16;

                            Condition.FontSize = 10;

                            Temp.Text = WeatherInfo.Temp;
                            Condition.Text = WeatherInfo.Condition;
                            // If the Uri constructor throws, the catch leaves the texts already
                            // set in place.
                            Icon.Source = new BitmapImage(new Uri(WeatherInfo.IconUri));
                        }
                        catch { }
                    }));
                }
                else
                {
                    // Traced from 5: failures one to five leave 4 down to 0 and retry after
                    // QueryFailInterval * 10 = 100000 ms; from the sixth on the value is below
                    // zero and the success interval applies.
                    retryQueryFailTimes--;
                    if (retryQueryFailTimes < 0)
                    {
                        timer.Interval = QuerySuccessInterval;
                    }
                    else
                    {
                        timer.Interval = QueryFailInterval * 10;
                    }

                    Icon.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            City.FontSize = 16;
                            Temp.FontSize = 12;
                            Condition.FontSize = 16;

                            // The fallback view uses the names held by WeatherInfo, with City
                            // already passed through transWeatherDistrict, rather than the global
                            // names used by the placeholders.
                            if (WeatherInfo.Province.Length > 5)
                            {
                                City.Text = WeatherInfo.Province.Substring(0, 5);
                            }
                            else
                            {
                                City.Text = WeatherInfo.Province;
                            }

                            if (WeatherInfo.City.Length > 6)
                            {
                                Condition.Text = WeatherInfo.City.Substring(0, 6);
                            }
                            else
                            {
                                Condition.Text = WeatherInfo.City;
                            }

                            if (!Consts.dicDISTRICT_2_CITY.Contains(GlobalsVars.ProvinceName))
                            {
                                if (WeatherInfo.County.Length > 6)
                                {
                                    Temp.Text = WeatherInfo.County.Substring(0, 6);
                                }
                                else
                                {
                                    Temp.Text = WeatherInfo.County;
                                }
                            }
                            else
                            {
                                Temp.Text = string.Empty;
                            }

                            Icon.Source = null;
                        }
                        catch { }
                    }));
                }
            }
            catch (Exception e)
            {
                // Errors outside the UI callbacks are only logged; timer_Elapsed still restarts
                // the timer with whatever interval was last set.
                log.Error("天气情报处理错误！", e);
            }
        }
    }
}
