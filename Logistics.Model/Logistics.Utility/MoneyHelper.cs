/*
 * Converts a decimal to the Chinese uppercase money form. The whole yuan part is split into
 * four-digit groups from the lowest up, and each group is spelled out with digit and unit
 * characters. A group name is appended to each non-zero group, with one 零 inserted where a gap
 * separates groups. Fen rounded to two places are then added as 角 and 分.
 */
using System;
using System.Text;

namespace Logistics.Utility
{
    /// <summary>
    /// 金额辅助方法。
    /// </summary>
    public class MoneyHelper
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] Units = { "", "拾", "佰", "仟" };
        private static readonly string[] Sections = { "", "万", "亿", "万亿" };

        /// <summary>
        /// 人民币大写金额，如 1203.5 -> "壹仟贰佰零叁元伍角"。
        /// </summary>
        public static string GetBig(decimal money)
        {
            StringBuilder result = new StringBuilder();
            if (money < 0)
            {
                result.Append("负");
                money = -money;
            }
            // Amounts of 10^16 yuan or more need a group past 万亿 and throw
            // IndexOutOfRangeException; amounts beyond long range throw OverflowException on this
            // cast.
            long yuan = (long)decimal.Truncate(money);
            int fen = (int)decimal.Round((money - yuan) * 100, 0, MidpointRounding.AwayFromZero);
            // Rounding can carry into the yuan: 0.999 gives fen 100, which becomes one yuan, so
            // the result is "壹元".
            if (fen == 100)
            {
                yuan++;
                fen = 0;
            }
            string integer = "";
            bool zero = false;
            for (int section = 0; yuan > 0; section++, yuan /= 10000)
            {
                int part = (int)(yuan % 10000);
                string text = "";
                // Digits are read from the lowest upward, and the loop stops at the group's
                // highest non-zero digit, so leading zeros add nothing.
                for (int i = 0, n = part; i < 4 && n > 0; i++, n /= 10)
                {
                    int d = n % 10;
                    if (d == 0)
                    {
                        // A zero adds 零 only when lower text exists and doesn't already start with
                        // 零: 1200 gives "壹仟贰佰", and 1005 gives "壹仟零伍" with one 零 for two zeros.
                        if (text.Length > 0 && !text.StartsWith("零")) text = "零" + text;
                    }
                    else
                    {
                        text = Digits[d] + Units[i] + text;
                    }
                }
                if (part > 0)
                {
                    integer = text + Sections[section] + (zero ? "零" : "") + integer;
                }
                // zero marks that the lower groups hold a gap: for 10005, the low group 5 sets it,
                // so the next group becomes "壹万零伍"; for 100000005, the all-zero middle group keeps
                // it set, giving "壹亿零伍".
                zero = part < 1000 && (part > 0 || integer.Length > 0);
            }
            if (integer.Length > 0)
            {
                result.Append(integer).Append("元");
            }
            if (fen == 0)
            {
                // Zero fen with no yuan yields "零元"; in that case result holds nothing or only
                // "负", which is dropped.
                return integer.Length == 0 ? "零元" : result.ToString();
            }
            if (fen / 10 > 0)
            {
                result.Append(Digits[fen / 10]).Append("角");
            }
            else if (integer.Length > 0)
            {
                // A 零 is written when there is no 角 but yuan exist, so 1.05 gives "壹元零伍分" while
                // 0.05 gives "伍分".
                result.Append("零");
            }
            if (fen % 10 > 0)
            {
                result.Append(Digits[fen % 10]).Append("分");
            }
            return result.ToString();
        }
    }
}
