/*
 * Backs the admin index page. On the first request it loads the administrator into admin_info,
 * reads the browser from the User-Agent header, and redirects to ie6update.html when
 * GetBrowserName returns an empty string or a QQBrowser result. A URL containing "test" shows the
 * waterstream element on every request, postback or not. The exit button clears the current user
 * and the session, then sends the user back to login.aspx.
 */
using System;
using System.Text.RegularExpressions;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Web.admin
{
    public partial class index : ManagePage
    {
        protected Manager admin_info = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Request.Url.ToString();
            // Contains is case-sensitive and scans the whole URL, so "test" in the host, the path
            // or the query string all count.
            if (url.Contains("test"))
            {
                waterstream.Visible = true;

            }
            if (!Page.IsPostBack)
            {
                admin_info = GetAdminInfo();

                //判断浏览器版本
                string userAgent = Request.Headers["User-Agent"];
                string str1 = GetBrowserName(userAgent);

                if (str1 == "")
                {
                    // Response.Redirect with one argument ends the response, so the QQBrowser
                    // check below is not reached after this redirect.
                    Response.Redirect("ie6update.html");
                }
                // GetBrowserName returns on its first match and tries QQBrowser last. This check
                // therefore fires only for agents that none of the earlier IE, Firefox, Chrome,
                // Opera or Safari patterns match.
                if (str1.Contains("QQBrowser"))
                {
                    Response.Redirect("ie6update.html");
                }
            }
        }

        /// <summary>
        /// The current user is cleared before the session is abandoned. The redirect comes last
        /// because passing true ends the response.
        /// </summary>
        protected void lbtnExit_Click(object sender, EventArgs e)
        {
            //清除session
            Content.ManagerUtils.SetCurrentUser(null);
            //清除客户端缓存
            ClearClientPageCache();
            //清除cookie
            Response.Cookies.Clear();
            //退出重定向到登录页
            Response.Redirect("login.aspx", true);
        }

        /// <summary>
        /// 清除客户端缓存
        /// </summary>
        public void ClearClientPageCache()
        {
            // Abandon discards all session state once the current request finishes, and the next
            // request starts a new session.
            Session.Abandon();
        }

        /// <summary>
        /// Tries the patterns in a fixed order, all case-insensitive, and returns "name version"
        /// for the first match, or an empty string when none match. For example, "Mozilla/4.0
        /// (compatible; MSIE 8.0; Windows NT 6.1)" gives "IE 8.0".
        /// </summary>
        public string GetBrowserName(string userAgent)
        {
            string browser = string.Empty;
            string ver = string.Empty;
            string s = string.Empty;

            string pattern = @"msie (?<ver>[\d.]+)";//IE 
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "IE";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }

            pattern = @"firefox\/(?<ver>[\d.]+)";//firefox 
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "IE";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }

            pattern = @"chrome\/(?<ver>[\d.]+)";//chrome 
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "chrome";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }

            // The dot matches any single separator after "opera", so both "Opera/9.80" and "Opera
            // 9.80" capture "9.80".
            pattern = @"opera.(?<ver>[\d.]+)";//opera 
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "opera";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }

            // "Version/" must come before "safari" in the agent, so "Version/13.1 Safari/605"
            // gives "Safari 13.1".
            pattern = @"version\/(?<ver>[\d.]+).*safari";//safari 
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "Safari";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }

            pattern = @"QQBrowser.(?<ver>[\d.]+)";//QQ 
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            match = regex.Match(userAgent);
            if (match.Success)
            {
                browser = "QQBrowser";
                ver = match.Groups["ver"].Value;
                s = string.Format("{0} {1}", browser, ver);
                return s;
            }
            // s is still empty here, which Page_Load treats as a browser it sends to
            // ie6update.html.
            return s;
        }
    }
}
