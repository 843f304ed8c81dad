/*
 * Runs the second verification step for a signed-in manager. The send button has ManagerUtils send
 * a DingTalk login code for the current user's real name. The check button validates the typed
 * code, records success with ManagerUtils.SetSafeOper, and then returns the user to the "bakurl"
 * page or shows "已认证" in place. When ConfigService.IsDev is set, the code check result is ignored.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RENVENIX.Common;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;
using RENVENIX.Content;
using RENVENIX.Content.Service.DTSms;

namespace RENVENIX.Web.admin
{
    public partial class safeverify : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnSendCode_Click(object sender, EventArgs e)
        {
            ManagerUtils.SendDingTalkLoginCode(ManagerUtils.GetCurrentUser().real_name);
            labMsg.Text = "验证码已发送";
        }

        protected void btnCheck_Click(object sender, EventArgs e)
        {
            if (txtCode.Text.Trim().Equals(""))
            {
                // Input that is only whitespace is caught here, so CheckDingTalkCode never sees an
                // empty code.
                labMsg.Text = "请输入验证码";
            }
            else
            {
                string msg = "";
                if (!ManagerUtils.CheckDingTalkCode(txtCode.Text, out msg) && !ConfigService.IsDev)  //开发环境允许任意验证码通过
                {
                    //验证未通过
                    labMsg.Text = msg;
                    return;
                }

                // Only code that passed the check or the dev bypass reaches this point.
                ManagerUtils.SetSafeOper(); //设置通过验证标记


                // The target is only followed when IsLocalUrl accepts it, so the redirect stays on
                // this site. A missing parameter becomes "" and shows the confirmation text
                // instead.
                string bakurl = HttpUtility.UrlDecode(Request.Params["bakurl"] ?? "");
                if (bakurl != "" && IsLocalUrl(bakurl))
                {
                    //跳转回到原来的页面
                    Response.Redirect(bakurl);
                }
                else
                {
                    //返回提示
                    div_content.InnerText = "已认证";
                }
                
            }
        }

        private static bool IsLocalUrl(string url)
        {
            url = url.Trim();
            foreach (char c in url)
            {
                if (char.IsControl(c)) return false;
            }
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\")) return false;
            Uri uri;
            return url.StartsWith("/") || !Uri.TryCreate(url, UriKind.Absolute, out uri);
        }
    }
}
