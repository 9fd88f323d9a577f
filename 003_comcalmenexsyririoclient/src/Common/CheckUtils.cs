/*
 * Holds the client's input and environment checks. checkData runs a caller-chosen chain of
 * CheckType tests on one field and stops at the first failure, showing that failure's localized
 * warning in a MessageBox. HavePermission maps a PermissionType to the matching "Y"/other flag of
 * GlobalsVars.LoginPermission. IsNewer compares dotted version strings segment by segment.
 * IsDownloadFileIntegrity compares a file's MD5 with a given hex string. The rest validate
 * blacklist numbers and read the VENDER_CODE setting.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 检查工具类
    /// </summary>
    public class CheckUtils
    {
        /// <summary>
        /// Written to only when IsNewer or IsDownloadFileIntegrity catch an exception.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// VENDER_CODE of the maker's own build; any other code is an OEM build (the "_TY" texts).
        /// </summary>
        private const string CALMENEX_VENDER_CODE = "CALMENEX";

        /// <summary>
        /// 输入检查的种类
        /// </summary>
        public enum CheckType
        {
            /// <summary>
            /// Several members share one test in checkData: IsNotEmpty, IsNotNull and IsNull behave
            /// identically, as do IsEmptyStringOrNull and BLANK.
            /// </summary>
            IsEmptyStringOrNull,
            IsLengthStr,
            IsMobile,
            IsNormalCharOrValidEmail,
            IsNormalChineseChar,
            IsNotEmpty,
            IsNotNull,
            IsNull,
            IsOnlyNumberPassword,
            IsOnlyNumberPasswordLength,
            IsPasswordChar,
            IsTel,
            IsValidEmail,
            BLANK
        }

        /// <summary>
        /// 权限种类：前八个与 Consts.MAINWINDOW_TABITEM_NAME 的页签顺序一致，
        /// 第九个是权限设置画面的增值功能复选框，成员名即权限名称的资源键
        /// </summary>
        public enum PermissionType
        {
            REALTIMEVIEW_HEADER,
            DATASEARCH_HEADER,
            STATISTICALREPORTS_HEADER,
            EXCHANGERATE_HEADER,
            FAKENOTEMANAGER_HEADER,
            FAKENOTEUPDATE_HEADER,
            MACHINEMAINTAIN_HEADER,
            SOFTWAREUPGRADE_HEADER,
            SPECIFICFUNCTION_HEADER,
            SHOPSINFO_HEADER,
            PERMISSIONSETTING_HEADER
        }

        /// <summary>
        /// Eleven digits starting with 1, so "13800000000" passes and a 12-digit number fails.
        /// </summary>
        private static readonly Regex REGEX_MOBILE = new Regex(@"^1[0-9]{10}$");
        /// <summary>
        /// Five to twenty characters drawn from digits, '+', '-', parentheses and space, so "+86
        /// (10) 1234" passes.
        /// </summary>
        private static readonly Regex REGEX_TEL = new Regex(@"^[0-9+\-() ]{5,20}$");
        private static readonly Regex REGEX_EMAIL = new Regex(@"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9\-]+(\.[A-Za-z0-9\-]+)+$");
        private static readonly Regex REGEX_NORMALCHAR = new Regex(@"^[A-Za-z0-9_]+$");
        private static readonly Regex REGEX_NORMALCHINESECHAR = new Regex(@"^[\u4e00-\u9fa5A-Za-z0-9_\s\-\.()（）]+$");
        /// <summary>
        /// Printable ASCII from '!' to '~'; a space anywhere fails.
        /// </summary>
        private static readonly Regex REGEX_PASSWORDCHAR = new Regex(@"^[\x21-\x7E]+$");
        private static readonly Regex REGEX_NUMBER = new Regex(@"^[0-9]+$");
        /// <summary>
        /// Uppercase only, so lowercase "ab123" fails. The 13-character cap matches the 13-byte
        /// number field the USB layer pads with spaces.
        /// </summary>
        private static readonly Regex REGEX_CURRENCYNO = new Regex(@"^[0-9A-Z*]{1,13}$");

        /// <summary>
        /// 登录者是否拥有该权限（权限标志为 "Y"）
        /// </summary>
        public static bool HavePermission(PermissionType type)
        {
            ShopsPermission perm = GlobalsVars.LoginPermission;
            // With nobody logged in, every permission is denied.
            if (perm == null)
            {
                return false;
            }
            string flag = null;
            switch (type)
            {
                case PermissionType.REALTIMEVIEW_HEADER: flag = perm.Realtimeviewflag; break;
                case PermissionType.DATASEARCH_HEADER: flag = perm.Datasearchflag; break;
                case PermissionType.STATISTICALREPORTS_HEADER: flag = perm.Statisticalreportsflag; break;
                case PermissionType.EXCHANGERATE_HEADER: flag = perm.Exchangerateflag; break;
                case PermissionType.FAKENOTEMANAGER_HEADER: flag = perm.Fakenotemanagerflag; break;
                case PermissionType.FAKENOTEUPDATE_HEADER: flag = perm.Fakenoteupdateflag; break;
                case PermissionType.MACHINEMAINTAIN_HEADER: flag = perm.Machinemaintainflag; break;
                case PermissionType.SOFTWAREUPGRADE_HEADER: flag = perm.Softupdateflag; break;
                case PermissionType.SPECIFICFUNCTION_HEADER: flag = perm.Specificfunctionflag; break;
                case PermissionType.SHOPSINFO_HEADER: flag = perm.Shopsinfoflag; break;
                case PermissionType.PERMISSIONSETTING_HEADER: flag = perm.Permissionsettingflag; break;
            }
            // Only the exact string "Y" grants a permission; null, "y" or "N" deny it. An enum
            // value missing from the switch also leaves flag null and is denied.
            return "Y".Equals(flag);
        }

        /// <summary>
        /// Passes 0 for both bounds, so with this overload IsLengthStr accepts only an empty
        /// string.
        /// </summary>
        public static bool checkData(string text, string fieldName, params CheckType[] types)
        {
            return checkData(text, fieldName, 0, 0, types);
        }

        /// <summary>
        /// 按顺序执行各项检查，第一项不通过时弹出提示并返回 false；
        /// 长度（IsLengthStr、IsOnlyNumberPasswordLength）在 minLength 到 maxLength 之间
        /// </summary>
        public static bool checkData(string text, string fieldName, int minLength, int maxLength, params CheckType[] types)
        {
            // Null input is checked as "", so it never throws and fails the not-empty checks.
            string value = text ?? String.Empty;
            // Checks run in the caller's order, so list the emptiness check first if its message
            // should win; an empty types array returns true.
            foreach (CheckType type in types)
            {
                string msgKey = null;
                switch (type)
                {
                    case CheckType.IsNotEmpty:
                    case CheckType.IsNotNull:
                    case CheckType.IsNull:
                        // Only a zero-length value fails here, so "  " passes; use
                        // IsEmptyStringOrNull or BLANK to reject whitespace.
                        msgKey = value.Length == 0 ? "ERR_MSG_CHECK_NOTNULL" : null;
                        break;
                    case CheckType.IsEmptyStringOrNull:
                    case CheckType.BLANK:
                        msgKey = value.Trim().Length == 0 ? "ERR_MSG_CHECK_NOTNULL" : null;
                        break;
                    case CheckType.IsLengthStr:
                    case CheckType.IsOnlyNumberPasswordLength:
                        // Both bounds are inclusive: with min 6 and max 12, "abc" fails while 6
                        // and 12 characters pass.
                        msgKey = value.Length < minLength || value.Length > maxLength ? "ERR_MSG_CHECK_LENGTH" : null;
                        break;
                    case CheckType.IsMobile:
                        // Regexes run on the untrimmed value, so a leading or trailing space fails
                        // the format checks.
                        msgKey = REGEX_MOBILE.IsMatch(value) ? null : "ERR_MSG_CHECK_MOBILE";
                        break;
                    case CheckType.IsTel:
                        msgKey = REGEX_TEL.IsMatch(value) ? null : "ERR_MSG_CHECK_TEL";
                        break;
                    case CheckType.IsValidEmail:
                        msgKey = REGEX_EMAIL.IsMatch(value) ? null : "ERR_MSG_CHECK_EMAIL";
                        break;
                    case CheckType.IsNormalCharOrValidEmail:
                        msgKey = REGEX_NORMALCHAR.IsMatch(value) || REGEX_EMAIL.IsMatch(value) ? null : "ERR_MSG_CHECK_NORMALCHAR_OR_EMAIL";
                        break;
                    case CheckType.IsNormalChineseChar:
                        msgKey = REGEX_NORMALCHINESECHAR.IsMatch(value) ? null : "ERR_MSG_CHECK_NORMALCHINESECHAR";
                        break;
                    case CheckType.IsPasswordChar:
                        msgKey = REGEX_PASSWORDCHAR.IsMatch(value) ? null : "ERR_MSG_CHECK_PASSWORDCHAR";
                        break;
                    case CheckType.IsOnlyNumberPassword:
                        msgKey = REGEX_NUMBER.IsMatch(value) ? null : "ERR_MSG_CHECK_ONLYNUMBER";
                        break;
                }
                if (msgKey != null)
                {
                    // The resource text receives {0} field name, {1} minLength and {2} maxLength,
                    // and uses whichever its text contains.
                    MessageBox.Show(String.Format(ConvertUtils.GetResource(msgKey), fieldName, minLength, maxLength),
                        ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 比较版本高低：latest 比 current 新时为 true。从左起逐段按数字比较 current 的各段；
        /// 无法比较（latest 段数不足、非数字）时 isException 为 true
        /// </summary>
        public static bool IsNewer(string current, string latest, out bool isException)
        {
            isException = false;
            try
            {
                string[] cur = current.Split('.');
                string[] lat = latest.Split('.');
                for (int i = 0; i < cur.Length; i++)
                {
                    // If latest has fewer segments, lat[i] throws, as does a non-numeric segment
                    // such as "v1". Either way the catch sets isException and returns false.
                    int diff = int.Parse(lat[i]) - int.Parse(cur[i]);
                    if (diff != 0)
                    {
                        return diff > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("比较版本高低时出错：" + current + " / " + latest, ex);
                isException = true;
            }
            return false;
        }

        /// <summary>
        /// 下载文件的 MD5 与服务器给出的一致
        /// </summary>
        public static bool IsDownloadFileIntegrity(string fileName, string md5)
        {
            try
            {
                // A missing file or empty md5 returns false without hashing.
                if (IsStrNullOrEmpty(md5) || !File.Exists(fileName))
                {
                    return false;
                }
                using (MD5 hash = MD5.Create())
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Case-insensitive and trimmed, so the server's hex may be upper- or
                    // lowercase. Read errors, such as a locked file, are logged and yield false.
                    return ConvertUtils.ToHex(hash.ComputeHash(fs)).Equals(md5.Trim(), StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                log.Error("下载文件校验失败：" + fileName, ex);
                return false;
            }
        }

        public static bool IsStrNullOrEmpty(string str)
        {
            return String.IsNullOrEmpty(str);
        }

        /// <summary>
        /// 冠字号格式：字母、数字或通配符 '*'，最多 13 位（点钞机黑名单编号的长度）
        /// </summary>
        public static bool IsCurrencyNo(string currencyNo)
        {
            // A null value is rejected before the regex runs.
            return currencyNo != null && REGEX_CURRENCYNO.IsMatch(currencyNo);
        }

        /// <summary>
        /// 是否本厂商（VENDER_CODE）的客户端
        /// </summary>
        public static bool isCalmeNexVender()
        {
            string venderCode = GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE);
            // Trimmed and case-insensitive, so " calmenex " matches; a missing parameter means not
            // the maker's build.
            return venderCode != null && CALMENEX_VENDER_CODE.Equals(venderCode.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
