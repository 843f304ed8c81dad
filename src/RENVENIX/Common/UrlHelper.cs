using System.Text.RegularExpressions;

namespace RENVENIX.Common
{
    public class UrlHelper
    {
        /// <summary>
        /// 是否为 http(s) 地址
        /// </summary>
        public static bool IsURL(string str)
        {
            return Regex.IsMatch(str ?? "", @"^https?://\S+$", RegexOptions.IgnoreCase);
        }
    }
}
