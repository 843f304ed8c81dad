/*
 * Shared page helpers for cookies, query-string building, pager HTML, order numbers, random codes,
 * stream hashing and parameter logging. The cookie pair keeps URL-encoded values inside one
 * "RENVENIX"-prefixed cookie per name. Order numbers and random codes draw from one shared Random
 * under a lock.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace RENVENIX.Common
{
    public class Utils
    {
        /// <summary>
        /// 写 cookie：名称为 "RENVENIX" + page，键为 key
        /// </summary>
        public static void WriteCookie(string strName, string key, string strValue, int expires)
        {
            // Reusing the request's cookie keeps its other keys, because the response cookie
            // replaces the whole cookie in the browser. expires counts minutes from now.
            HttpCookie cookie = HttpContext.Current.Request.Cookies["RENVENIX" + strName] ?? new HttpCookie("RENVENIX" + strName);
            cookie[key] = HttpUtility.UrlEncode(strValue);
            cookie.Expires = DateTime.Now.AddMinutes(expires);
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        public static string GetCookie(string strName, string key)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["RENVENIX" + strName];
            if (cookie != null && cookie[key] != null)
            {
                return HttpUtility.UrlDecode(cookie[key]);
            }
            return "";
        }

        /// <summary>
        /// 拼接 Url：values 依次替换 keys 里的 {0}、{1}...，空值的参数不拼
        /// </summary>
        public static string CombUrlTxt(string _url, string _keys, params string[] _values)
        {
            StringBuilder urlParams = new StringBuilder();
            string[] keyArr = _keys.Split('&');
            for (int i = 0; i < keyArr.Length; i++)
            {
                if (i < _values.Length && !string.IsNullOrEmpty(_values[i]))
                {
                    // Each template is formatted with the whole values array, so template i
                    // normally refers to {i}. For example, url "list.aspx", keys "id={0}&page={1}"
                    // and values "5", "" give "list.aspx?id=5".
                    urlParams.Append(string.Format(keyArr[i], _values) + "&");
                }
            }
            if (urlParams.Length == 0)
            {
                return _url;
            }
            // A URL that already has a query string is extended with & rather than a second ?.
            return _url + (_url.Contains("?") ? "&" : "?") + urlParams.ToString().TrimEnd('&');
        }

        /// <summary>
        /// 分页链接：linkUrl 中的 __id__ 换成页码
        /// </summary>
        public static string OutPageList(int pageSize, int pageIndex, long totalCount, string linkUrl, int centSize = 8)
        {
            // Ceiling division with pageSize floored at 1: 95 items at 10 per page gives 10 pages.
            int pageCount = (int)((totalCount + Math.Max(pageSize, 1) - 1) / Math.Max(pageSize, 1));
            if (pageCount <= 1)
            {
                return "";
            }
            // An out-of-range index is clamped, so a pageIndex of 0 shows page 1 as current.
            pageIndex = Math.Max(1, Math.Min(pageIndex, pageCount));
            StringBuilder sb = new StringBuilder();
            sb.Append(pageIndex > 1 ? PageLink(linkUrl, pageIndex - 1, "«上一页") : "<span class=\"disabled\">«上一页</span>");
            int first = Math.Max(1, pageIndex - centSize / 2);
            // With centSize 8 and current page 7 of 20, the links run from 3 to 10. Near the end
            // the window is cut at pageCount instead of shifted, so page 20 shows 16 to 20.
            int last = Math.Min(pageCount, first + centSize - 1);
            for (int i = first; i <= last; i++)
            {
                sb.Append(i == pageIndex ? "<span class=\"current\">" + i + "</span>" : PageLink(linkUrl, i, i.ToString()));
            }
            sb.Append(pageIndex < pageCount ? PageLink(linkUrl, pageIndex + 1, "下一页»") : "<span class=\"disabled\">下一页»</span>");
            return sb.ToString();
        }

        private static string PageLink(string linkUrl, int page, string text)
        {
            // linkUrl needs the __id__ marker, or every page link points to the same address.
            return "<a href=\"" + linkUrl.Replace("__id__", page.ToString()) + "\">" + text + "</a>";
        }

        private static readonly Random random = new Random();

        /// <summary>
        /// 订单号/交易号：yyyyMMddHHmmssfff 加两位随机数
        /// </summary>
        public static string GetOrderNumber()
        {
            // Random is not thread-safe, so both generators share this lock. The result has 19
            // characters: 17 timestamp digits plus a number from 10 to 99.
            lock (random)
            {
                return DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(10, 100);
            }
        }

        /// <summary>
        /// 随机字母数字串（盐、退款单号等）
        /// </summary>
        public static string GetCheckCode(int length)
        {
            // 58 characters: the digits plus letters without I, O, l and o.
            const string chars = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz";
            lock (random)
            {
                // A length of 0 returns an empty string, and a negative length makes
                // Enumerable.Range throw.
                return new string(Enumerable.Range(0, length).Select(i => chars[random.Next(chars.Length)]).ToArray());
            }
        }

        /// <summary>
        /// 流内容的 MD5（小写十六进制），读到流末尾
        /// </summary>
        public static string GetFileMd5(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                // Hashing starts at the stream's current position and leaves it at the end, so the
                // stream must be rewound before it is read again. The result is 32 lowercase hex
                // characters.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// 表单参数拼成 k=v&amp;k=v（回调日志用）
        /// </summary>
        public static string getFormParamStrs(HttpContext context)
        {
            return ParamStrs(context.Request.Form);
        }

        /// <summary>
        /// Url 参数拼成 k=v&amp;k=v（回调日志用）
        /// </summary>
        public static string getUrlParamStrs(HttpContext context)
        {
            return ParamStrs(context.Request.QueryString);
        }

        private static string ParamStrs(NameValueCollection values)
        {
            // Keys and values are joined as received, without re-encoding, so a value that
            // contains & or = reads ambiguously in the log.
            return string.Join("&", values.AllKeys.Select(k => k + "=" + values[k]));
        }
    }
}
