using System;
using System.IO;
using System.Net;
using System.Text;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 按本机的 IP 地址取得所在的省、市、区
    /// </summary>
    public class AddressQueryViaIP
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        private const int QUERY_TIMEOUT = 5000;

        /// <summary>
        /// The 360 weather interface (WEATHER_QUERY_360INTERFACE_GETINFO) asked with no area code
        /// answers for the caller's IP address; its "area" lists province, city and district, each
        /// as [name, code]. address stays null when the setting is absent or the query fails.
        /// </summary>
        public void Query(out AddressViaIP address)
        {
            address = null;
            string url = GlobalsVars.getSysParameter(SysParametersType.WEATHER_QUERY_360INTERFACE_GETINFO);
            if (CheckUtils.IsStrNullOrEmpty(url))
            {
                return;
            }
            try
            {
                // The sign-up window waits for this before it loads the address lists.
                WebRequest request = WebRequest.Create(String.Format(url, String.Empty));
                request.Timeout = QUERY_TIMEOUT;
                string text;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                // The answer may come wrapped as "callback({...})".
                int start = text.IndexOf('{');
                area360Json js = JSONSerializer.parse<area360Json>(text.Substring(start, text.LastIndexOf('}') - start + 1));
                if (js == null || js.area == null || js.area.Length == 0)
                {
                    return;
                }
                AddressViaIP result = new AddressViaIP();
                result.province = js.area[0][0];
                result.city = js.area.Length > 1 ? js.area[1][0] : null;
                result.district = js.area.Length > 2 ? js.area[2][0] : null;
                address = result;
            }
            catch (Exception ex)
            {
                log.Warn("按IP地址取得地区失败", ex);
            }
        }

        /// <summary>
        /// The part of the 360 interface's answer read here (JSON).
        /// </summary>
        public class area360Json
        {
            public string[][] area { get; set; }
        }
    }
}
