/*
 * Static helpers that clamp a DateTime to the start or end of its day, format dates as fixed
 * strings, pad a month number and supply a fixed minimum date.
 */
using System;

namespace Logistics.Utility
{
    /// <summary>
    /// 日期时间辅助方法。
    /// </summary>
    public class DateTimeHelper
    {
        /// <summary>
        /// 当天的开始时间 00:00:00。
        /// </summary>
        public static DateTime GetMinTime(DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// 当天的结束时间 23:59:59。
        /// </summary>
        public static DateTime GetMaxTime(DateTime date)
        {
            // Next midnight minus one second; a time with a fraction of a second after 23:59:59
            // lies beyond this bound.
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        public static string GetShortDate(DateTime date)
        {
            // '-' is a literal here, but the output uses the current culture's calendar.
            return date.ToString("yyyy-MM-dd");
        }

        public static string GetShortDateTime(DateTime date)
        {
            // ':' in a custom format is the current culture's time separator, so the output
            // depends on it.
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 两位月份，如 1 -> "01"。
        /// </summary>
        public static string Get2BitMonth(int month)
        {
            // Values over two digits keep all digits, so 123 gives "123", and -5 gives "-05".
            return month.ToString("00");
        }

        /// <summary>
        /// 用户登帐的最早时间（SQL Server datetime 的下限以上）。
        /// </summary>
        public static DateTime GetMinUADateTime()
        {
            return new DateTime(1900, 1, 1);
        }
    }
}
