/*
 * Exposes the appSettings of the running application's configuration file as static properties,
 * read through ConfigurationManager on every access. Get maps a missing key to an empty string, so
 * each string property returns "" rather than null when unset.
 */
using System;
using System.Configuration;

namespace Logistics.SystemFramework
{
    /// <summary>
    /// 系统设置，取自调用方配置文件的 appSettings。
    /// </summary>
    public class LogisticsConfiguration
    {
        private static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// 分页的每页行数，默认20。
        /// </summary>
        public static int PageSize
        {
            get
            {
                int size;
                // A missing, empty or non-numeric PageSize falls back to 20; a parsed 0 or
                // negative value is returned unchanged.
                return int.TryParse(Get("PageSize"), out size) ? size : 20;
            }
        }

        public static string CompanyName
        {
            get { return Get("CompanyName"); }
        }

        /// <summary>
        /// 是否启用短信功能。
        /// </summary>
        public static bool EnableMsg
        {
            // Only the text true, in any letter case, enables messaging; "1", "yes" or a missing
            // key all give false.
            get { return string.Equals(Get("EnableMsg"), "true", StringComparison.OrdinalIgnoreCase); }
        }

        public static string MsgIp
        {
            get { return Get("MsgIp"); }
        }

        public static string MsgUserName
        {
            get { return Get("MsgUserName"); }
        }

        public static string MsgPassword
        {
            get { return Get("MsgPassword"); }
        }

        public static string MsgAPICode
        {
            get { return Get("MsgAPICode"); }
        }

        public static string MsgDatabase
        {
            get { return Get("MsgDatabase"); }
        }
    }
}
