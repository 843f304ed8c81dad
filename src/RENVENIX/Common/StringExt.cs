/*
 * Conversion helpers that return a default for bad text instead of throwing, plus JSON output with
 * a fixed date format.
 */
using System;
using Newtonsoft.Json;

namespace RENVENIX.Common
{
    /// <summary>
    /// 字符串转换扩展
    /// </summary>
    public static class StringExt
    {
        public static int ToInt(this string str, int defValue = 0)
        {
            int value;
            // Null becomes empty and whitespace is trimmed. " 42 " gives 42, while "4.5" and
            // "3000000000" give defValue.
            return int.TryParse((str ?? "").Trim(), out value) ? value : defValue;
        }

        /// <summary>
        /// 转 Guid（字符串或其它对象的文本），不合法时为 Guid.Empty
        /// </summary>
        public static Guid ToGuid(this object obj)
        {
            Guid value;
            return Guid.TryParse((obj?.ToString() ?? "").Trim(), out value) ? value : Guid.Empty;
        }

        public static string ToJson(this object obj)
        {
            // Every DateTime is written as year-month-day hour:minute:second, with no time zone.
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" });
        }
    }
}
