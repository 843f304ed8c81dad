/*
 * Runs the admin login form. One button sends a DingTalk verification code to the manager found by
 * user name. The other checks the code, enforces a lockout per user name and IP, checks the
 * password, then stores the manager as the current user, logs the login and redirects to
 * index.aspx. Failed password attempts are counted in a static dictionary shared by all requests
 * in the application and guarded by lock.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using RENVENIX.Content;
using RENVENIX.Content.Model;
using static RENVENIX.Content.Service.AppService;
using RENVENIX.Common;
using RENVENIX.Content.Service;

namespace RENVENIX.Web.admin
{
    public partial class login : System.Web.UI.Page
    {
        /// <summary>
        /// Keyed by "username_IP". Entries live only in memory, so they are lost when the
        /// application restarts.
        /// </summary>
        private static Dictionary<string, LoginRole> loginRole = new Dictionary<string, LoginRole>();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btnSendCode_Click(object sender, EventArgs e)
        {
            string username = this.txtUserName.Text.Trim();
            if (username.Equals(""))
            {
                this.msgtip.InnerHtml = "请输入用户名";
                return;
            }
            Manager managerModel = ManagerService.GetModel(txtUserName.Text.Trim());
            if (managerModel != null)
            {
                // The same "sent" message follows whether or not the user name was found, so the
                // reply does not reveal which names exist.
                ManagerUtils.SendDingTalkLoginCode(managerModel.real_name);
            }
            this.msgtip.InnerHtml = "已发送验证码";
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string username = this.txtUserName.Text.Trim();
            string pwd = this.txtPassword.Text.Trim();
            string code = this.txtCode.Text.Trim();//验证码
            if (code.Trim().Equals(""))
            {
                this.msgtip.InnerHtml = "请输入验证码";
                return;
            }
            if (username.Equals("") || pwd.Equals(""))
            {
                this.msgtip.InnerHtml = "请输入用户名或密码";
                return;
            }
            //检查验证码正确性
            string errmsg = "";
            // When ConfigService.IsDev is true, a wrong code is ignored and the login goes on.
            if (!ManagerUtils.CheckDingTalkCode(code, out errmsg) && !ConfigService.IsDev)
            {
                this.msgtip.InnerHtml = errmsg;
                return;
            }

            string roleKey = username + "_" + DTRequest.GetIP();
            // The lock covers only this if statement. An entry whose last error is more than 10
            // minutes old is dropped. Otherwise a count above 5 blocks, so the sixth failure
            // within 10 minutes locks out that name and IP until 10 minutes after it, since
            // blocked attempts do not update lastErrorTime.
            lock (loginRole)
            if (loginRole.ContainsKey(roleKey))
            {
                if (loginRole[roleKey].lastErrorTime < DateTime.Now.AddMinutes(-10))
                {
                    loginRole.Remove(roleKey);
                }
                else if (loginRole[roleKey].errorCount > 5)
                {
                    this.msgtip.InnerHtml = "错误超过5次，请10分钟后再试！";
                    return;
                }
            }

            Manager managerModel = ManagerService.GetModel(username, pwd, true);
            if (managerModel == null)
            {
                lock (loginRole)
                if (loginRole.ContainsKey(roleKey))
                {
                    // Each failure raises the count and restarts the 10-minute window from now.
                    loginRole[roleKey].errorCount++;
                    loginRole[roleKey].lastErrorTime = DateTime.Now;
                }
                else
                {
                    loginRole.Add(roleKey, new LoginRole()
                    {
                        errorCount = 1,
                        lastErrorTime = DateTime.Now
                    });
                }
                this.msgtip.InnerHtml = "用户名或密码有误，请重试！";
                return;
            }
            ManagerUtils.SetCurrentUser(managerModel);
            //设置session超时时间
            Session.Timeout = 45;//45分钟
            //记录管理员登录日志
            AppService.ManagerLogService.Add(managerModel.id, managerModel.user_name, DTEnums.ActionEnum.Login.ToString(), "用户登录", null, 0);
            // Redirect with one argument ends the response after the login is logged.
            Response.Redirect("index.aspx");
        }
    }

    /// <summary>
    /// Records failed logins for one user name and IP pair: errorCount is the number of failures,
    /// and lastErrorTime is the time of the latest one.
    /// </summary>
    public class LoginRole
    {
        public int errorCount
        {
            get; set;
        }

        public DateTime lastErrorTime
        {
            get; set;
        }
    }
}
