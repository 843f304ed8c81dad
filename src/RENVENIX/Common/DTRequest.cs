/*
 * Reads request values from the current HttpContext. A missing parameter gives an empty string,
 * and text that does not parse gives the default number. Every method needs a live request,
 * because HttpContext.Current is null outside one.
 */
using System;
using System.Web;

namespace RENVENIX.Common
{
    /// <summary>
    /// 请求参数读取
    /// </summary>
    public class DTRequest
    {
        /// <summary>
        /// 客户端 IP：有代理转发头时取其第一个地址
        /// </summary>
        public static string GetIP()
        {
            HttpRequest request = HttpContext.Current.Request;
            string ip = request.Headers["X-Forwarded-For"];
            if (!string.IsNullOrWhiteSpace(ip))
            {
                return ip.Split(',')[0].Trim();
            }
            return request.UserHostAddress ?? "127.0.0.1";
        }

        /// <summary>
        /// 取 Url 或表单参数
        /// </summary>
        public static string GetString(string strName)
        {
            // Request.Params searches the query string, the form, the cookies and the server
            // variables together.
            return HttpContext.Current.Request.Params[strName] ?? "";
        }

        public static string GetQueryString(string strName)
        {
            return HttpContext.Current.Request.QueryString[strName] ?? "";
        }

        public static string GetFormString(string strName)
        {
            return HttpContext.Current.Request.Form[strName] ?? "";
        }

        public static int GetInt(string strName, int defValue)
        {
            // ToInt trims the text and returns defValue for empty, non-numeric or out-of-range
            // input. For example, " 12 " gives 12 and "1.5" gives defValue.
            return StringExt.ToInt(GetString(strName), defValue);
        }

        public static int GetQueryInt(string strName)
        {
            return StringExt.ToInt(GetQueryString(strName), 0);
        }

        public static int GetQueryInt(string strName, int defValue)
        {
            return StringExt.ToInt(GetQueryString(strName), defValue);
        }

        public static int GetFormIntValue(string strName)
        {
            return StringExt.ToInt(GetFormString(strName), 0);
        }

        public static int GetFormInt(string strName, int defValue)
        {
            return StringExt.ToInt(GetFormString(strName), defValue);
        }

        public static decimal GetFormDecimal(string strName, decimal defValue)
        {
            decimal value;
            // Which decimal separator is accepted depends on the server's current culture.
            return decimal.TryParse(GetFormString(strName), out value) ? value : defValue;
        }
    }
}
