/*
 * Cleans user text before storage or querying: the text is trimmed, cut to maxLength, three
 * characters are turned into HTML entities and single quotes become spaces.
 */
using System;

using System.Text;


namespace Logistics.BusinessFacade
{
    public sealed class CleanString
    {
        // 过滤所有用户输入

        public static string CleanInput(string inputString, int maxLength)
        {
            // 创建 StringBuilder 来放置清理的输出
            StringBuilder sb = new StringBuilder();

            // 确认任何输入
            if (inputString != null && inputString != String.Empty)
            {
                // 清除输入并准备清理输出
                inputString = inputString.Trim();

                // 缩减字符串至指定长度从而防止缓冲区溢出袭击
                if (inputString.Length > maxLength)
                    inputString = inputString.Substring(0, maxLength);

                // 在字符串中循环、替换分隔符以防止用户
                // 闯入并插入字符串到数据库中
                // 注意：如果不需要删除任何 HTML 标记，可使用该技术
                for (int i = 0; i < inputString.Length; i++)
                {
                    // 一次获取单个字符
                    char c = inputString[i];
                    // Double quote, less-than and greater-than are written as entities. '=' falls
                    // through to default and is copied unchanged. Truncation happens before this
                    // step, so the output can be longer than maxLength: with maxLength 3, "<<<"
                    // becomes "&lt;&lt;&lt;", which is 12 characters.
                    switch (c)
                    {
                        case '\"':			// 双引号
                            sb.Append("&quot;");
                            break;
                        case '<':			// 小于
                            sb.Append("&lt;");
                            break;
                        case '>':			// 大于
                            sb.Append("&gt;");
                            break;
                        case '=':			// 等号
                        default:			// 无需特殊代码
                            sb.Append(inputString[i]);
                            break;
                    }
                }
                // Single quotes are replaced after escaping, so "O'Neil <b>" comes out as "O Neil
                // &lt;b&gt;".
                sb.Replace("\'", " ");
            }

            // Null, empty and whitespace-only input all yield "" rather than null.
            return sb.ToString();
        }
    }
}
