using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 转换工具类
    /// </summary>
    public static class ConvertUtils
    {
        /// <summary>
        /// The text of a key of the language dictionary that App merges into the application's
        /// resources; the key itself when the dictionary has no such entry.
        /// </summary>
        public static string GetResource(string key)
        {
            object value = null;
            if (Application.Current != null && key != null)
            {
                value = Application.Current.TryFindResource(key);
            }
            return value != null ? value.ToString() : key;
        }

        /// <summary>
        /// MD5 of the UTF-8 bytes of the text, as 32 lower-case hex digits.
        /// </summary>
        public static string MD5ToString(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? String.Empty)));
            }
        }

        /// <summary>
        /// Lower-case hex digits of the bytes (also used for the MD5 of a file).
        /// </summary>
        internal static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string Base64Encode(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? String.Empty));
        }

        public static int StrToInt(string str, int defValue)
        {
            int result;
            return str != null && int.TryParse(str.Trim(), out result) ? result : defValue;
        }

        public static long StrToLong(string str, long defValue)
        {
            long result;
            return str != null && long.TryParse(str.Trim(), out result) ? result : defValue;
        }

        public static bool StrToBool(string str, bool defValue)
        {
            bool result;
            return str != null && bool.TryParse(str.Trim(), out result) ? result : defValue;
        }

        /// <summary>
        /// GZip of the UTF-8 bytes of the text, as Base64, so that it fits in a comma-separated
        /// upload record.
        /// </summary>
        public static string GZipCompress(string str)
        {
            byte[] data = Encoding.UTF8.GetBytes(str);
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    zip.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// 生成验证码：指定位数的随机数字
        /// </summary>
        public static string CreateValidateCode(int length)
        {
            byte[] random = new byte[length];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            StringBuilder sb = new StringBuilder(length);
            foreach (byte b in random)
            {
                sb.Append((char)('0' + b % 10));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Display width of the text: a full-width (e.g. Chinese) character counts 2.
        /// </summary>
        public static int GetStrLength(string str)
        {
            int length = 0;
            foreach (char c in str ?? String.Empty)
            {
                length += c > 0xFF ? 2 : 1;
            }
            return length;
        }

        /// <summary>
        /// The name of a permission for the permission list: empty unless the flag is "Y".
        /// </summary>
        public static string getPermissionName(string flag, CheckUtils.PermissionType type)
        {
            return "Y".Equals(flag) ? GetResource(type.ToString()) : String.Empty;
        }

        /// <summary>
        /// The place the weather service knows as the city: for a municipality (Consts.dicDISTRICT_2_CITY)
        /// the district, otherwise the city.
        /// </summary>
        public static string transWeatherDistrict(string city, string county)
        {
            if (!String.IsNullOrEmpty(city) && !String.IsNullOrEmpty(county))
            {
                foreach (string name in Consts.dicDISTRICT_2_CITY)
                {
                    if (city.Contains(name))
                    {
                        return county;
                    }
                }
            }
            return city;
        }
    }
}
