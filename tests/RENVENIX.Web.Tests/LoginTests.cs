/*
 * Drives the admin login, logout, page permission and system settings screens through a logged-in
 * or anonymous HTTP client from the shared SiteFixture. Tests check results both in the returned
 * HTML and directly in the database or site folder. Sign-in codes are read back from the fixture
 * with LastCode after each send. All tests share one collection fixture and so one database, which
 * is why counts are compared against a before value or a lower bound.
 */
using System;
using System.IO;
using Xunit;

namespace RENVENIX.Web.Tests
{
    [Collection("site")]
    public class LoginTests
    {
        private readonly SiteFixture site;

        public LoginTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void LoginWithDingTalkCodeLandsOnIndexAndLogs()
        {
            // The Login log count is read before logging in, so the test holds no matter how many
            // logins earlier tests in the shared database wrote.
            long before = Convert.ToInt64(site.Scalar("select count(*) from ManagerLog where action_type='Login' and user_name='admin'"));
            var client = site.Client().Login();
            Assert.Contains("系统设置", client.Html);
            Assert.Equal(before + 1, Convert.ToInt64(site.Scalar("select count(*) from ManagerLog where action_type='Login' and user_name='admin'")));
        }

        [Fact]
        public void LoginChecksCodeNameAndPassword()
        {
            var client = site.Client();
            client.Get("/admin/login.aspx");
            // Each empty field gets its own message. An empty code is checked before the user
            // name, and a blank name with a filled code gets the name-or-password message.
            client.Post("txtUserName", "admin", "txtPassword", "admin888", "txtCode", "", "btnSubmit", "x");
            Assert.Equal("请输入验证码", client.Text("msgtip"));
            client.Post("txtUserName", "", "txtPassword", "admin888", "txtCode", "123456", "btnSubmit", "x");
            Assert.Equal("请输入用户名或密码", client.Text("msgtip"));
            client.Post("txtUserName", "admin", "btnSendCode", "x");
            // A code is sent first so a real one exists, then a code guaranteed to differ from it
            // is posted. If the last code is "000000", "111111" is posted; otherwise "000000" is
            // posted.
            client.Post("txtUserName", "admin", "txtPassword", "admin888", "txtCode", "000000" == site.LastCode("系统管理员") ? "111111" : "000000", "btnSubmit", "x");
            Assert.Equal("验证码错误", client.Text("msgtip"));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndSixFailuresLockTheName()
        {
            // The stored password is the SHA-256 of the password followed by the salt, so
            // 'right-pass' with salt 's1' is the pair the site should accept.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (1, 1, 'locktest', sha2(concat('right-pass', 's1'), 256), 's1', '锁定测试', 0, now())");
            var client = site.Client();
            client.Get("/admin/login.aspx");
            // Every attempt sends and uses a fresh valid code, so only the wrong password fails.
            // Each of the six failures gets the same generic message.
            for (int i = 0; i < 6; i++)
            {
                client.Post("txtUserName", "locktest", "btnSendCode", "x");
                client.Post("txtUserName", "locktest", "txtPassword", "wrong", "txtCode", site.LastCode("锁定测试"), "btnSubmit", "x");
                Assert.Equal("用户名或密码有误，请重试！", client.Text("msgtip"));
            }
            client.Post("txtUserName", "locktest", "btnSendCode", "x");
            // The correct password after six failures still gets the lockout message and stays on
            // the login page, so the lock is checked before the password is accepted.
            client.Post("txtUserName", "locktest", "txtPassword", "right-pass", "txtCode", site.LastCode("锁定测试"), "btnSubmit", "x");
            Assert.Equal("错误超过5次，请10分钟后再试！", client.Text("msgtip"));
            Assert.Equal("/admin/login.aspx", client.Url);
        }

        [Fact]
        public void ExitEndsTheSession()
        {
            var client = site.Client().Login();
            // Posting __EVENTTARGET with lbtnExit fires the WebForms postback for the exit link
            // button.
            client.Post("__EVENTTARGET", "lbtnExit", "__EVENTARGUMENT", "");
            Assert.Equal("/admin/login.aspx", client.Url);
            client.Get("/admin/center.aspx");
            // After exit the session is gone, so a protected page answers with a script that sends
            // the parent frame back to login.
            Assert.Contains("parent.location.href='/admin/login.aspx'", client.Html);
        }

        [Fact]
        public void PagesAskForLoginAndForTheNavigationRight()
        {
            var anonymous = site.Client();
            anonymous.Get("/admin/manager/sys_set.aspx");
            Assert.Contains("parent.location.href='/admin/login.aspx'", anonymous.Html);

            // This clerk's role 7 is granted only the View right on manager_conn.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (7, 2, 'clerk', sha2(concat('clerk-pass', 's2'), 256), 's2', '普通职员', 0, now())");
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (7, 'manager_conn', 'View')");
            var clerk = site.Client().Login("clerk", "clerk-pass", "普通职员");
            // The navigation rendered for the clerk leaves out the system settings entry.
            Assert.DoesNotContain("系统设置", clerk.Html);
            clerk.Get("/admin/manager/sys_set.aspx");
            Assert.Contains("您没有管理该页面的权限", clerk.Html);
            // The settings form field is missing, so the page stops after the refusal message and
            // never renders its form.
            Assert.DoesNotContain("txtTel", clerk.Html);
            clerk.Get("/admin/manager/manager_conn.aspx");
            Assert.Contains("iplxb", clerk.Html);
            // the edit pages and the city QR list, which the page check passes over, ask for their list's right
            foreach (string page in new[] { "other/openscreenad_edit.aspx", "settings/car_edit.aspx", "settings/package_edit.aspx", "other/orderSetDictionaryInfo_edit.aspx",
                "other/invoice_edit.aspx", "other/message_edit.aspx", "settings/discountWelfare_edit.aspx", "other/carType_edit.aspx", "settings/discount_edit.aspx",
                "other/discountgroup_edit.aspx", "settings/cityqr_list.aspx" })
            {
                clerk.Get("/admin/" + page);
                Assert.Contains("您没有管理该页面的权限", clerk.Html);
            }
        }

        [Fact]
        public void OutsideAccessIsClosedToAnIpv6Address()
        {
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (1, 1, 'inside37', sha2(concat('pass', 's'), 256), 's', '内网经理', 0, now())");
            // This gives the manager a ManagerSetttings row. The test then shows a direct request
            // passes and a request whose X-Forwarded-For is an IPv6 address is sent to
            // isAreaNetWork.html.
            site.Execute("insert into ManagerSetttings (managerId, isAllowOpen, openStartTime, openEndTime) select id, 2, '00:00', '00:00' from Manager where user_name='inside37'");
            var client = site.Client().Login("inside37", "pass", "内网经理");
            client.Get("/admin/center.aspx");
            Assert.Equal("/admin/center.aspx", client.Url);
            client.Header("X-Forwarded-For", "2001:db8::7").Get("/admin/center.aspx");
            Assert.Equal("/admin/isAreaNetWork.html", client.Url);
        }

        [Fact]
        public void SafeVerifyReturnsToBakurl()
        {
            var client = site.Client().Login();
            client.Get("/admin/safeverify.aspx?bakurl=" + Uri.EscapeDataString("/admin/center.aspx"));
            // Checking before any code was sent is refused with its own message.
            client.Post("btnCheck", "x", "txtCode", "123456");
            Assert.Equal("请先获取验证码", client.Text("labMsg"));
            client.Post("btnSendCode", "x");
            Assert.Equal("验证码已发送", client.Text("labMsg"));
            // Only after a code is sent and the matching code is posted does the page return to
            // the address passed as bakurl.
            client.Post("btnCheck", "x", "txtCode", site.LastCode("系统管理员"));
            Assert.Equal("/admin/center.aspx", client.Url);
        }
    }

    /// <summary>
    /// Covers the system settings page, the sensitive word editor and the connection address list,
    /// all as the admin user.
    /// </summary>
    [Collection("site")]
    public class SystemSettingsTests
    {
        private readonly SiteFixture site;

        public SystemSettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SysSetShowsAndSavesItsSettings()
        {
            var client = site.Client().Login();
            client.Get("/admin/manager/sys_set.aspx");
            // The phone field starts with the value already stored in the site's settings.
            Assert.Equal("400-000-0000", client.Value("txtTel"));
            client.Post("txtTel", "021-12345678", "txtEmail", "ops@example.com", "txtBank", "银行", "txtBank1", "支行", "txtAccount", "公司",
                "txtBankNo", "6222", "txtPercen", "12", "rbOpen", "0", "btnSubmit", "x");
            Assert.Contains("修改成功！", client.Html);
            // Each field is stored as its own Setting row keyed by id, such as 'web:tel' and
            // 'web:open'.
            Assert.Equal("021-12345678", site.Scalar("select value from Setting where id='web:tel'"));
            Assert.Equal("0", site.Scalar("select value from Setting where id='web:open'"));
            client.Get("/admin/manager/sys_set.aspx");
            Assert.Equal("12", client.Value("txtPercen"));
            // After a reload, the saved value 0 is rendered as the checked radio button.
            Assert.Contains("value=\"0\" checked=\"checked\"", client.Html);
        }

        [Fact]
        public void SensitiveWordsAreShownAndSaved()
        {
            var client = site.Client().Login();
            client.Get("/admin/manager/sysRubbishWords_Edit.aspx");
            client.Post("txtTel", "赌博\n诈骗", "btnSubmit", "x");
            Assert.Contains("修改成功！", client.Html);
            // The words go to App_Data/sensitive.txt, not the database. CRLF is folded to LF so
            // the compare holds whichever line ending the file was written with.
            Assert.Equal("赌博\n诈骗", File.ReadAllText(Path.Combine(site.SiteDir, "App_Data", "sensitive.txt")).Replace("\r\n", "\n"));
            client.Get("/admin/manager/sysRubbishWords_Edit.aspx");
            Assert.Contains("赌博", client.Html);
            // Only a lower bound is checked because the log table is shared by the whole
            // collection.
            Assert.True(Convert.ToInt64(site.Scalar("select count(*) from ManagerLog where remark='修改系统设置'")) >= 1);
        }

        [Fact]
        public void ManagerConnAddsAndRemovesAddresses()
        {
            var client = site.Client().Login();
            client.Get("/admin/manager/manager_conn.aspx");
            client.Post("iptb", "10.0.0.1", "Button1", "x");
            client.Post("iptb", "10.0.0.2", "Button1", "x");
            Assert.Contains(">10.0.0.1</option>", client.Html);
            Assert.Contains(">10.0.0.2</option>", client.Html);
            // Removal posts the address selected in the list and fires LinkButton1; the other
            // address stays.
            client.Post("iplxb", "10.0.0.1", "__EVENTTARGET", "LinkButton1", "__EVENTARGUMENT", "");
            Assert.DoesNotContain(">10.0.0.1</option>", client.Html);
            Assert.Contains(">10.0.0.2</option>", client.Html);
        }
    }
}
