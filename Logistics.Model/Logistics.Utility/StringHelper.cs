/*
 * Null-tolerant string checks and conversions: parsing falls back to 0 instead of throwing, and
 * the mobile check matches a trimmed 11-digit number starting with 1.
 */
using System;
using System.Text.RegularExpressions;

namespace Logistics.Utility
{
    /// <summary>
    /// 字符串辅助方法。
    /// </summary>
    public class StringHelper
    {
        public static bool IsNullOrEmpty(string value)
        {
            // Whitespace-only text counts as non-empty.
            return value == null || value.Length == 0;
        }

        /// <summary>
        /// 转换为decimal，不能转换时返回0。
        /// </summary>
        public static decimal ConvertToDecimal(string value)
        {
            decimal result;
            // TryParse uses the current culture; null, empty, invalid or out-of-range text gives
            // 0, the same result as parsing "0".
            return decimal.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 转换为int，不能转换时返回0。
        /// </summary>
        public static int ConvertToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 是否为11位手机号码。
        /// </summary>
        public static bool IsValidMobile(string value)
        {
            // Trim ignores surrounding spaces; \d in .NET regex also matches non-ASCII Unicode
            // digits.
            return value != null && Regex.IsMatch(value.Trim(), @"^1\d{10}$");
        }
    }
}
