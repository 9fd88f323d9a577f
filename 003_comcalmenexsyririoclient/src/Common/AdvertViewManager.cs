/*
 * Saves server-sent advert records to SQLite and answers which downloaded pictures belong to a
 * display area and which link an advert opens. insertDownloadAdvertInfo writes one row per advert,
 * keyed by its type code. getAdvertPicture and getAdvertOpenURL do not read the database: they
 * read the in-memory GlobalsVars.AdvertInfo list. getAdvertOpenURL falls back from an advert's own
 * link to a per-position system parameter.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using com.calmenex.syririo.client.Common.DataBean;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 广告管理（广告ID首字母为显示区域：B 下侧、C 轮播、D 右侧；W 为点钞机广告图片，A01 为点钞机文字广告）
    /// </summary>
    class AdvertViewManager
    {
        /// <summary>
        /// 保存服务器下发的广告（图片已下载到 Images 目录）
        /// </summary>
        public static void insertDownloadAdvertInfo(DownloadAdvertInfo[] advertList)
        {
            foreach (DownloadAdvertInfo advert in advertList)
            {
                //文字广告只发送到点钞机
                if ("A01".Equals(advert.type))
                {
                    continue;
                }
                // Keeps only the text after the last '/' or '\\', so "img/b1.png" gives "b1.png";
                // with no separator LastIndexOfAny returns -1 and the whole string is kept.
                string fileName = advert.content.Substring(advert.content.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
                // The chosen constant is a format pattern with {0}: "W" adverts use the
                // bill-counter picture pattern and all other types use the advert picture pattern.
                string path = advert.type.StartsWith("W") ? Consts.ADVERTVIEW_DOWNLOADBILLCOUNTPIC : Consts.ADVERTVIEW_DOWNLOADADVERTPICTURE;
                // INSERT OR REPLACE overwrites a row that clashes on a unique key. advertname
                // stores only the file-name part of the formatted path. openurl is stored empty,
                // so getAdvertOpenURL uses the position's system parameter for these adverts.
                SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_REPLACE_ADVERTINFO,
                    SQLiteDBManager.MakeSQLiteParameter("@advertviewcd", DbType.String, advert.type),
                    SQLiteDBManager.MakeSQLiteParameter("@advertname", DbType.String, Path.GetFileName(string.Format(path, fileName))),
                    SQLiteDBManager.MakeSQLiteParameter("@advertcontent", DbType.String, advert.content),
                    SQLiteDBManager.MakeSQLiteParameter("@openurl", DbType.String, ""));
            }
        }

        /// <summary>
        /// 取得某区域已下载的广告图片
        /// </summary>
        /// <param name="area">显示区域（B、C、D）</param>
        public static List<ViewAdvert> getAdvertPicture(string area)
        {
            List<ViewAdvert> listAdvert = new List<ViewAdvert>();
            if (GlobalsVars.AdvertInfo != null)
            {
                foreach (AdvertInfo advert in GlobalsVars.AdvertInfo)
                {
                    // Directory and stored name are joined by plain concatenation, with no
                    // separator added.
                    string image = Consts.UPDOWNFILE_DIRECTORY + advert.AdvertName;
                    // Prefix match, so area "C" picks C01, C02 and so on. File.Exists drops
                    // adverts whose picture is not on disk yet.
                    if (advert.AdvertViewCD.StartsWith(area) && File.Exists(image))
                    {
                        listAdvert.Add(new ViewAdvert() { AdvertViewCD = advert.AdvertViewCD, AdvertImage = image });
                    }
                }
            }
            return listAdvert;
        }

        /// <summary>
        /// 取得广告的打开链接：广告自身的链接，没有时为其位置的系统参数 ADVERTVIEW_OPENUR1～5（下侧、轮播1～3、右侧）
        /// </summary>
        /// <param name="advertViewCD">广告ID（默认广告为 default_0～4）</param>
        /// <returns>没有链接时为空字符串</returns>
        public static string getAdvertOpenURL(string advertViewCD)
        {
            if (GlobalsVars.AdvertInfo != null)
            {
                foreach (AdvertInfo advert in GlobalsVars.AdvertInfo)
                {
                    // An advert's own non-empty link wins over the position default.
                    if (advert.AdvertViewCD == advertViewCD && !CheckUtils.IsStrNullOrEmpty(advert.OpenURL))
                    {
                        return advert.OpenURL;
                    }
                }
            }
            // Maps the ID to a slot in ADVERTVIEW_OPENURLLIST. default_N gives N, B gives 0, C
            // uses the number after its first two characters ("C03" → "3" → 3), and D gives 4.
            // Other IDs stay -1.
            int index = -1;
            if (advertViewCD.StartsWith("default_"))
            {
                index = ConvertUtils.StrToInt(advertViewCD.Substring("default_".Length), -1);
            }
            else if (advertViewCD.StartsWith("B"))
            {
                index = 0;
            }
            else if (advertViewCD.StartsWith("C"))
            {
                index = ConvertUtils.StrToInt(advertViewCD.Substring(2), -1);
            }
            else if (advertViewCD.StartsWith("D"))
            {
                index = 4;
            }
            // Out-of-range or unmapped slots, such as "default_9" or an unknown prefix, fall
            // through to "".
            if (index >= 0 && index < Consts.ADVERTVIEW_OPENURLLIST.Length)
            {
                string url = GlobalsVars.getSysParameter(Consts.ADVERTVIEW_OPENURLLIST[index]);
                if (url != null)
                {
                    return url;
                }
            }
            return "";
        }
    }
}
