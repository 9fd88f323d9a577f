/*
 * Fills a caller-supplied WeatherInfo with current conditions by trying a nested domestic source
 * first and a fallback source second, stopping at the first one that succeeds. ChinaWeather walks
 * a three-level XML hierarchy: nation, then province, city and county. Each level yields a pinyin
 * key that names both the next download URL and the next document's root element. Each deeper
 * match overwrites the temperature, condition and icon set by the level above. Once a city is
 * found, ChinaWeather also fetches a multi-day forecast as JSON into the WeatherMoreDate object,
 * while MsnWeather resolves the city name to location records and reads current conditions for the
 * first one. URL templates and icon prefixes come from GlobalsVars system parameters read at
 * construction.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Net;
using System.Collections.Generic;

using log4net;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Common.DataBean;


namespace com.calmenex.syririo.client.Net
{
    public class WeatherServer
    {
        /// <summary>
        /// Shared by both nested classes, which log download and parse failures through it instead
        /// of throwing them to the caller.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        ///  查询天气信息,只要城市能查询到可认作天气查询成功
        /// </summary>
        /// <param name="WeatherInfo"></param>
        /// <returns></returns>
        public bool Query(WeatherInfo WeatherInfo,WeatherMoreDate moreWeather)
        {
            // Success here needs only the province match; the city, county and forecast steps are
            // best effort and cannot turn a true result into false.
            ChinaWeather weather = new ChinaWeather(WeatherInfo,moreWeather); 
            if (weather.Query())
            {
                return true;
            }

            // Reached only when the province lookup failed; the fallback fills the same
            // WeatherInfo but never receives moreWeather, so the forecast object is not touched on
            // this path.
            MsnWeather msnWeather = new MsnWeather(WeatherInfo);
            if (msnWeather.Query())
            {
                return true;
            }

            return false;
        }

       

        /// <summary>
        /// 查询国内天气信息
        /// </summary>
        private class ChinaWeather
        {
            /// <summary>
            /// 天气拼音信息
            /// </summary>
            private String pyProvince;
            /// <summary>
            /// Like pyProvince, pyCity is both the URL argument and the root element name of the
            /// next document. So pyProvince must be set by QueryProvinceInChina before
            /// QueryCityInProvince runs, and pyCity must be set before QueryCountyInCity runs.
            /// </summary>
            private String pyCity;
            private string weatherQueryUrl;
            /// <summary>
            /// Format template whose {0} receives a matched node's state1 code to build IconUri.
            /// </summary>
            private string weatherIcon;
            /// <summary>
            /// Format template whose {0} receives the UriCode found at city or county level; a
            /// built-in default is used when the system parameter is null.
            /// </summary>
            private string weatherQuery360Url;

            public WeatherInfo myWeatherInfo;//存放当天天气信息
            public WeatherMoreDate myWeatherMoreDate;

            /// <summary>
            /// Reads the URL and icon templates once and keeps references to the caller's objects,
            /// so every query step writes its results straight into them.
            /// </summary>
            public ChinaWeather(WeatherInfo WeatherInfo,WeatherMoreDate MoreWeatherInfo)
            {
                this.weatherQueryUrl = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_CHINA_URL);
                this.weatherIcon = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_CHINA_ICON);
                this.weatherQuery360Url = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_360INTERFACE_GETINFO);
                if (this.weatherQuery360Url == null)
                    this.weatherQuery360Url = "http://tq.360.cn/api/weatherquery/query?app=tq360&code={0}";
                this.myWeatherInfo = WeatherInfo;
                this.myWeatherMoreDate = MoreWeatherInfo;
            }

            /// <summary>
            /// 查询天气
            /// </summary>
            /// <returns></returns>
            public bool Query()
            {
                //查询省
                if (!this.QueryProvinceInChina(myWeatherInfo.Province))
                {
                    // Without a province match there is no pyProvince key, so no deeper level can
                    // be queried.
                    return false;
                }

                //查询市
                if (QueryCityInProvince(myWeatherInfo.City))
                {
                    // The county result is ignored because a county miss leaves the city values in
                    // place. The forecast call must come after it so that it uses the most
                    // specific UriCode.
                    QueryCountyInCity(myWeatherInfo.County);
                    QueryMoreWeatherInfo();//查询7天内的天气信息
                }

                // Reaching here means the province matched, so true is returned even if the city
                // lookup failed.
                return true;
            }

            /// <summary>
            /// 查询全国中天气
            /// </summary>
            /// <param name="province">省名称：汉语</param>
            /// <returns></returns>
            private bool QueryProvinceInChina(String province)
            {
                // The national document is addressed by filling the shared URL template with the
                // fixed key china.
                var url = string.Format(this.weatherQueryUrl, "china");

                String content;

                using (var client = new WebClient())
                {
                    client.Credentials = CredentialCache.DefaultCredentials;

                    try
                    {
                        // Decoded as UTF-8 whatever charset the server reports; a network error is
                        // logged and ends the lookup with false.
                        content = Encoding.UTF8.GetString(client.DownloadData(url));
                    }
                    catch (Exception E)
                    {
                        WeatherServer.log.Error("下载全国XML天气失败", E);
                        return false;
                    }
                }

                try
                {
                    var myDoc = new XmlDocument();
                    // A null resolver stops the document from fetching external DTDs or entities
                    // while loading.
                    myDoc.XmlResolver = null;

                    myDoc.Normalize();
                    myDoc.LoadXml(content);

                    //读取全国信息
                    XmlNode china = myDoc.SelectSingleNode("china");
                    // A missing china root leaves china null, so the loop throws, and the catch
                    // below logs this as a parse failure and returns false.
                    foreach (XmlNode node in china.ChildNodes)
                    {
                        var val = node.Attributes["quName"].Value;


                        // The node's quName is the regex pattern and the requested name is the
                        // input, so a short stored name matches inside a longer request: quName 广东
                        // matches 广东省. The first matching child in document order wins.
                        Match ma = Regex.Match(province, val);
                        if (ma.Success)
                        {
                            //拿到对应记录值
                            pyProvince = node.Attributes["pyName"].Value;
                            // The national level reads tem1, while the city and county levels read
                            // temNow.
                            myWeatherInfo.Temp = node.Attributes["tem1"].Value;
                            myWeatherInfo.Condition = node.Attributes["stateDetailed"].Value;
                            myWeatherInfo.IconUri = string.Format(weatherIcon, node.Attributes["state1"].Value);
                            // A state1 value that is not an integer throws here and is caught
                            // below, so the method returns false.
                            myWeatherInfo.skyCode = Int32.Parse(node.Attributes["state1"].Value);
                            return true;
                        }
                    }
                }
                catch (System.Exception E)
                {
                    WeatherServer.log.Error("解析全国XML天气失败", E);
                }

                return false;
            }

            /// <summary>
            /// 查询省中的市
            /// </summary>
            private bool QueryCityInProvince(String city)
            {
                // Reads the same WEATHER_QUERY_CHINA_URL parameter as weatherQueryUrl, filled with
                // the province's pinyin key instead of china.
                var url = string.Format(GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_CHINA_URL), pyProvince);

                String content;

                using (var client = new WebClient())
                {
                    client.Credentials = CredentialCache.DefaultCredentials;

                    try
                    {
                        content = Encoding.UTF8.GetString(client.DownloadData(url));
                    }
                    catch (Exception E)
                    {
                        log.Error("下载省XML天气失败", E);
                        return false;
                    }
                }

                try
                {
                    var myDoc = new XmlDocument();
                    myDoc.XmlResolver = null;

                    myDoc.Normalize();
                    myDoc.LoadXml(content);

                    // The root element carries the same pinyin key that was used in the URL.
                    XmlNode data = myDoc.SelectSingleNode(pyProvince);
                    foreach (XmlNode node in data.ChildNodes)
                    {
                        var val = node.Attributes["cityname"].Value;

                        // Same reversed match as at province level: cityname is the pattern and
                        // the requested city is the input.
                        Match ma = Regex.Match(city, val);
                        if (ma.Success)
                        {
                            pyCity = node.Attributes["pyName"].Value;
                            myWeatherInfo.Temp = node.Attributes["temNow"].Value;
                            myWeatherInfo.Condition = node.Attributes["stateDetailed"].Value;
                            myWeatherInfo.IconUri = string.Format(weatherIcon, node.Attributes["state1"].Value);
                            // The url attribute stored as UriCode is what QueryMoreWeatherInfo
                            // later inserts into the forecast template.
                            myWeatherInfo.UriCode = node.Attributes["url"].Value;
                            myWeatherInfo.skyCode = Int32.Parse(node.Attributes["state1"].Value);
                            return true;
                        }
                    }
                }
                catch (System.Exception E)
                {
                    log.Error("解析省XML天气失败", E);
                }

                return false;
            }

            /// <summary>
            /// 查询市中的县
            /// </summary>
            private bool QueryCountyInCity(String county)
            {
                // Same template again, now filled with the city's pinyin key; the county
                // document's root element also carries that key.
                var url = string.Format(GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_CHINA_URL), pyCity);

                String content;

                using (var client = new WebClient())
                {
                    client.Credentials = CredentialCache.DefaultCredentials;

                    try
                    {
                        content = Encoding.UTF8.GetString(client.DownloadData(url));
                    }
                    catch (Exception E)
                    {
                        log.Error("下载市XML天气失败", E);
                        return false;
                    }
                }

                try
                {
                    var myDoc = new XmlDocument();
                    myDoc.XmlResolver = null;

                    myDoc.Normalize();
                    myDoc.LoadXml(content);

                    XmlNode data = myDoc.SelectSingleNode(pyCity);
                    foreach (XmlNode node in data.ChildNodes)
                    {
                        var val = node.Attributes["cityname"].Value;
                        // A county match overwrites every current value from the city level,
                        // UriCode included, so the forecast then uses the county code.
                        Match ma = Regex.Match(county, val);
                        if (ma.Success)
                        {
                            myWeatherInfo.Temp = node.Attributes["temNow"].Value;
                            myWeatherInfo.Condition = node.Attributes["stateDetailed"].Value;
                            myWeatherInfo.IconUri = string.Format(weatherIcon, node.Attributes["state1"].Value);
                            myWeatherInfo.UriCode = node.Attributes["url"].Value;
                            myWeatherInfo.skyCode = Int32.Parse(node.Attributes["state1"].Value);
                            return true;
                        }
                    }
                }
                catch (System.Exception E)
                {
                    log.Error("解析市XML天气失败", E);
                }

                // No county match leaves the city values and UriCode as they were.
                return false;
            }

            /// <summary>
            /// 查询7天日内天气
            /// </summary>
            private void QueryMoreWeatherInfo()
            {
                try
                {
                    // UriCode is present here because this runs only after the city match, which
                    // sets it; a county match may have replaced it.
                    var url = string.Format(this.weatherQuery360Url, myWeatherInfo.UriCode);

                    //Http请求我们所需要的页面,ResponseText是我们所需要的页面
                    String ResponseText;
                    // Uses WebRequest with default settings, unlike the WebClient downloads above,
                    // which send the default credentials.
                    WebRequest wrt = WebRequest.Create(url);
                    using (WebResponse wrp = wrt.GetResponse())
                    using (Stream sr = wrp.GetResponseStream())
                    {
                        Encoding ec = Encoding.UTF8;
                        using (StreamReader srd = new StreamReader(sr, ec))
                        {
                            ResponseText = srd.ReadToEnd();
                        }
                    }

                    // The JSON arrives wrapped: the first nine characters are dropped and every
                    // ')' is removed before parsing.
                    string jsonStr = ResponseText.Substring(9).Replace(")", "");
                    // weather360Json must expose a weather array whose entries carry a date plus
                    // info.day and info.night string arrays.
                    weather360Json js = JSONSerializer.parse<weather360Json>(jsonStr);

                    // A fresh WeatherMoreDateInfo replaces any earlier one, so an exception
                    // partway through leaves this object partly filled and skips setting hasData.
                    myWeatherMoreDate.weatherinfo = new WeatherMoreDateInfo();
                    myWeatherMoreDate.weatherinfo.date_y = js.weather[0].date;
                    try
                    {
                        // The date is split on '-' into year, month and day, and the weekday is
                        // stored as the DayOfWeek name, such as Monday. A date in any other shape
                        // throws and is swallowed, leaving week unset.
                        string[] strdate = js.weather[0].date.Split('-');
                        DateTime dt = new DateTime(int.Parse(strdate[0]), int.Parse(strdate[1]), int.Parse(strdate[2]));
                        myWeatherMoreDate.weatherinfo.week = Convert.ToString(dt.DayOfWeek);
                    }
                    catch
                    {
                        //转换成时间失败
                    }
                    
                    // Entries 1 to 3 fill three forecast slots. From each day and night array,
                    // index 0 supplies the image and index 2 the temperature, with the Celsius
                    // sign appended. Fewer than four entries or shorter arrays throw, and the
                    // outer catch swallows the exception.
                    myWeatherMoreDate.weatherinfo.date1 = js.weather[1].date;
                    myWeatherMoreDate.weatherinfo.img1 = js.weather[1].info.day[0];
                    myWeatherMoreDate.weatherinfo.temp1 = js.weather[1].info.day[2] + "℃";
                    myWeatherMoreDate.weatherinfo.img2 = js.weather[1].info.night[0];
                    myWeatherMoreDate.weatherinfo.temp2 = js.weather[1].info.night[2] + "℃";

                    myWeatherMoreDate.weatherinfo.date2 = js.weather[2].date;
                    myWeatherMoreDate.weatherinfo.img3 = js.weather[2].info.day[0];
                    myWeatherMoreDate.weatherinfo.temp3 = js.weather[2].info.day[2] + "℃";
                    myWeatherMoreDate.weatherinfo.img4 = js.weather[2].info.night[0];
                    myWeatherMoreDate.weatherinfo.temp4 = js.weather[2].info.night[2] + "℃";

                    myWeatherMoreDate.weatherinfo.date3 = js.weather[3].date;
                    myWeatherMoreDate.weatherinfo.img5 = js.weather[3].info.day[0];
                    myWeatherMoreDate.weatherinfo.temp5 = js.weather[3].info.day[2] + "℃";
                    myWeatherMoreDate.weatherinfo.img6 = js.weather[3].info.night[0];
                    myWeatherMoreDate.weatherinfo.temp6 = js.weather[3].info.night[2] + "℃";

                    // Set only when every assignment above succeeded.
                    myWeatherMoreDate.hasData = true;
                }
                catch
                { }

            }
        }

        private class MsnWeather
        {
            public WeatherInfo myWeatherInfo;//存放当天天气信息
            /// <summary>
            /// These are prefixes for the location search, the current-conditions request and the
            /// icon; each query value is appended to them by string concatenation.
            /// </summary>
            private String weatherQueryLocation;
            private String weatherQueryUrl;
            private String weatherQueryIcon;

            /// <summary>
            /// 用于查询MSN的天气服务
            /// </summary>
            /// <param name="WeatherInfo">当天天气信息</param>
            public MsnWeather(WeatherInfo WeatherInfo)
            {
                this.myWeatherInfo = WeatherInfo;
                weatherQueryLocation = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_FOREIGN_LOCATION);
                weatherQueryUrl = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_FOREIGN_URL);
                weatherQueryIcon = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_FOREIGN_ICON);
            }

            public bool Query()
            {
                List<Location> locations = new List<Location>();

                //请求部分浏览器MSN地址
                locations = QueryLocations(myWeatherInfo.City);
                // QueryLocations returns null for names under two characters, and otherwise a list
                // that may be empty or cut short by an error. Only the first location is used.
                if ((locations != null) && (locations.Count > 0))
                {
                    if (GetLatestWeatherReport(locations[0]))
                        return true;
                }
                return false;
            }


            /// <summary>
            /// 查询文件地址列表
            /// </summary>
            /// <param name="query">查询点</param>
            /// <returns></returns>
            private List<Location> QueryLocations(string query)
            {
                // Names shorter than two characters are not searched and yield null rather than an
                // empty list.
                if (query == "" || query.Length < 2)
                {
                    return null;
                }

                
                List<Location> Loclocations = new List<Location>();
                // The city name is appended directly to the configured prefix.
                string url = this.weatherQueryLocation + query;

                using (XmlTextReader result = new XmlTextReader(url))
                {
                    // DTDs in the response are skipped instead of processed.
                    result.DtdProcessing = DtdProcessing.Ignore;
                    try
                    {
                        while (result.Read())
                        {
                            // Each weather element becomes one Location, and all other elements
                            // are passed over.
                            if ((result.NodeType == XmlNodeType.Element) && (result.Name.Equals("weather")))
                            {
                                string fullname;
                                string city;
                                string state = "";
                                string country = "";

                                result.MoveToAttribute("weatherfullname");
                                fullname = result.Value;
                                result.MoveToAttribute("zipcode");
                                int zipCode;
                                // Each TryParse flag decides below whether the matching nullable
                                // property gets the parsed number or null, so a missing or
                                // non-numeric zipcode, lon or lat yields null rather than 0.
                                bool b1 = int.TryParse(result.Value, out zipCode);
                                result.MoveToAttribute("lon");
                                double longitude;
                                bool b2 = double.TryParse(result.Value, out longitude);
                                result.MoveToAttribute("lat");
                                double latitude;
                                bool b3 = double.TryParse(result.Value, out latitude);

                                char[] delimiters = { ',' };
                                // Example: 'Beijing, Beijing, China' splits into three parts, and
                                // the loop strips one leading space from each, giving city
                                // Beijing, state Beijing and country China. Two parts give city
                                // and country, and any other count fills only the city. An empty
                                // part makes attributes[i][0] throw, which the catch logs while
                                // keeping locations already added.
                                string[] attributes = fullname.Split(delimiters);

                                for (int i = 0; i < attributes.Length; i++)
                                {
                                    if (attributes[i][0] == ' ')
                                    {
                                        attributes[i] = attributes[i].Substring(1);
                                    }
                                }
                                city = attributes[0];
                                if (attributes.Length == 2)
                                {
                                    country = attributes[1];
                                }
                                else if (attributes.Length == 3)
                                {
                                    state = attributes[1];
                                    country = attributes[2];
                                }

                                // This location code is what GetLatestWeatherReport appends to its
                                // URL prefix.
                                result.MoveToAttribute("weatherlocationcode");
                                string locationcode;
                                locationcode = result.Value;

                                Loclocations.Add(new Location
                                {
                                    City = city,
                                    Country = country,
                                    FullName = fullname,
                                    Latitude = b3 ? latitude : (Nullable<double>)null,
                                    Longitude = b2 ? longitude : (Nullable<double>)null,
                                    State = state,
                                    ZipCode = b1 ? zipCode : (Nullable<int>)null,
                                    LocationCode = locationcode
                                });
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        WeatherServer.log.Error("查询MSN地址信息失败", E);
                    }
                }
                // After a read or parse error, the list holds every location added before the
                // failure.
                return Loclocations;
            }


            /// <summary>
            /// 查询更新天气
            /// </summary>
            /// <param name="location">地址信息</param>
            private bool GetLatestWeatherReport(Location location)
            {
                // The location's code is appended directly to the current-conditions prefix.
                String url = weatherQueryUrl + location.LocationCode;
                using (var result = new XmlTextReader(url))
                {
                    result.DtdProcessing = DtdProcessing.Ignore;
                    try
                    {
                        while (result.Read())
                        {
                            // Only the first current element is used; the method returns as soon
                            // as it has been read.
                            if ((result.NodeType == XmlNodeType.Element) && (result.Name.Equals("current")))
                            {
                                result.MoveToAttribute("temperature");
                                double d;
                                // A failed parse leaves d at 0, which converts to -17.
                                double.TryParse(result.Value, out d);

                                //华氏温度到摄氏温度的转换
                                int temperature = (int)(5.0 / 9 * (d - 32));

                                result.MoveToAttribute("skytext");
                                string condition = result.Value;
                                result.MoveToAttribute("skycode");
                                // The icon address is the prefix, the skycode value and .png.
                                // Unlike the domestic path, skyCode and UriCode on WeatherInfo are
                                // not set here.
                                string iconURI = this.weatherQueryIcon + result.Value + ".png";
                                //赋值当地的天气情况
                                myWeatherInfo.Temp = temperature.ToString();
                                myWeatherInfo.Condition = condition;
                                myWeatherInfo.IconUri = iconURI;
                                return true;
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        WeatherServer.log.Error("获取MSN天气失败", E);
                    }

                    // Reached when no current element appears or an exception was logged.
                    return false;
                }
            }
        }

    }
}
