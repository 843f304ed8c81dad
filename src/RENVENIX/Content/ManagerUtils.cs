/*
 * Keeps the back-office login state in the ASP.NET session under three keys: the signed-in
 * Manager, a pending DingTalk code with its expiry, and a safe-operation flag.
 * SendDingTalkLoginCode must run before CheckDingTalkCode, which reads the "code|ticks" string it
 * stored. SetCurrentUser(null) clears the user and the safe flag together.
 */
using System;
using System.Configuration;
using System.Web;
using DingTalk;
using RENVENIX.Content.Model;

namespace RENVENIX.Content
{
    /// <summary>
    /// 后台登录状态、钉钉验证码与安全操作标记，均存于会话
    /// </summary>
    public static class ManagerUtils
    {
        private const string SessionUser = "RENVENIX_ADMIN";
        private const string SessionCode = "RENVENIX_DINGTALK_CODE";
        private const string SessionSafe = "RENVENIX_SAFE_OPER";

        public static Manager GetCurrentUser()
        {
            // Returns null when there is no session or when no Manager is stored under the key.
            return HttpContext.Current.Session?[SessionUser] as Manager;
        }

        public static void SetCurrentUser(Manager manager)
        {
            if (manager == null)
            {
                HttpContext.Current.Session.Remove(SessionUser);
                // The safe flag goes with the user, so a later login in the same session starts
                // without it until SetSafeOper runs again.
                HttpContext.Current.Session.Remove(SessionSafe);
            }
            else
            {
                HttpContext.Current.Session[SessionUser] = manager;
            }
        }

        /// <summary>
        /// 生成 6 位验证码（5 分钟有效）存入会话，并通过钉钉机器人发给该管理员
        /// </summary>
        public static void SendDingTalkLoginCode(string realName)
        {
            // Next(0, 1000000) yields 0 to 999999, and the "000000" format pads it to six digits,
            // so 42 becomes "000042".
            string code = new Random().Next(0, 1000000).ToString("000000");
            // The value is the code, a "|", then the expiry as DateTime ticks five minutes ahead;
            // a new call overwrites any earlier code.
            HttpContext.Current.Session[SessionCode] = code + "|" + DateTime.Now.AddMinutes(5).Ticks;
            new DingTalkRobot(ConfigurationManager.AppSettings["DingTalkWebhook"]).SendText(realName + " 的后台验证码：" + code + "，5 分钟内有效");
        }

        /// <summary>
        /// 校验会话中的钉钉验证码，通过后作废
        /// </summary>
        public static bool CheckDingTalkCode(string code, out string errmsg)
        {
            // A missing entry becomes an empty string, which splits into one part and fails the
            // length check below.
            string[] saved = (HttpContext.Current.Session[SessionCode] as string ?? "").Split('|');
            if (saved.Length != 2)
            {
                errmsg = "请先获取验证码";
                return false;
            }
            // Compares local-time ticks with the stored expiry; an expired entry stays in the
            // session until a new code replaces it.
            if (DateTime.Now.Ticks > long.Parse(saved[1]))
            {
                errmsg = "验证码已过期，请重新获取";
                return false;
            }
            // The input is trimmed and a null input counts as empty; a wrong code leaves the
            // stored one in place, so retries work until expiry.
            if (saved[0] != (code ?? "").Trim())
            {
                errmsg = "验证码错误";
                return false;
            }
            // The code is removed only on success, so each code passes the check at most once.
            HttpContext.Current.Session.Remove(SessionCode);
            errmsg = "";
            return true;
        }

        public static void SetSafeOper()
        {
            HttpContext.Current.Session[SessionSafe] = true;
        }

        public static bool IsSafeOper()
        {
            // A null session, a missing value or a non-bool value all give false.
            return HttpContext.Current.Session?[SessionSafe] is bool safe && safe;
        }
    }
}
