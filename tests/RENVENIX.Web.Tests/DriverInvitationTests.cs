/*
 * Drives the admin driver-invitation pages end to end through a logged-in AdminClient on the
 * shared "site" fixture. Rows are written straight into UserBusiness and DriverInviteRecord, pages
 * are fetched and their forms posted, and the outcome is checked in the returned HTML and by
 * querying the database. The pool, popup, claim and sign-in tests each create drivers with their
 * own names and phone numbers, so keyword searches pick out only that test's rows.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The driver invitation pages of other/driverInvitation: the pool, the claimed drivers, the invitation and training sign-in.</summary>
    [Collection("site")]
    public class DriverInvitationTests
    {
        /// <summary>
        /// Static because xUnit builds a new instance of the class for each test, so the counter
        /// keeps rising across tests. Driver pre-increments it: the first driver is created 1
        /// second ago, the next 2 seconds ago, and so on.
        /// </summary>
        private static int made;
        private readonly SiteFixture site;

        public DriverInvitationTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs a scalar query through the fixture and returns it as text, so assertions can
        /// compare plain strings.
        /// </summary>
        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>
        /// Each call logs in a new client, so no form state carries over from an earlier page in
        /// the same test.
        /// </summary>
        private AdminClient Open(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/driverInvitation/" + page);
            return c;
        }

        /// <summary>A driver, a second older than the one before.</summary>
        private string Driver(string name, string tel, string city, int carType = 0, int baseInfoStatus = 1)
        {
            // The key is a fresh GUID, which lets repeated runs insert drivers without colliding
            // on id.
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into UserBusiness (id, name, tel, city, carType, baseInfoStatus, createTime) values (@p0, @p1, @p2, @p3, @p4, @p5, now() - interval @p6 second)",
                id, name, tel, city, carType, baseInfoStatus, ++made);
            return id;
        }

        private void Invite(string driver, int status, int errorType, string user, string time)
        {
            site.Execute("insert into DriverInviteRecord (id, userId, trainTime, trainArea, status, errorType, errorMessage, invateUser, createTime) " +
                "values (uuid(), @p0, @p3, 1, @p1, @p2, '', @p4, @p3)", driver, status, errorType, time, user);
        }

        [Fact]
        public void PoolFiltersDriversByTheirLastInvitationCarTypeCityAndDates()
        {
            // Takes one more than the highest existing code, so the new car type cannot clash with
            // a code already in the dictionary.
            int code = Convert.ToInt32(site.Scalar("select coalesce(max(code), 0) + 1 from CarTypeDictionary"));
            site.Execute("insert into CarTypeDictionary (id, code, name, status) values (uuid(), @p0, '邀测车型', 1)", code);
            string a = Driver("邀测池甲", "13655000001", "北京市", code), b = Driver("邀测池乙", "13655000002", "南京市", 0, 3);
            Driver("邀测池丙", "13655000003", "北京市");
            // Driver 甲 fails first and succeeds later, so a filter on the last invitation sees a
            // success. Driver 乙 only fails, and driver 丙 has no invitation at all.
            Invite(a, 0, 4, "邀测员", "2004-05-01");
            Invite(a, 1, 0, "邀测员", "2004-05-03");
            Invite(b, 0, 4, "邀测员", "2004-05-02");
            var c = Open("driverinvitationpool_list.aspx");
            // The prefix 1365500000 matches the phones ending 0001 to 0003, so all three pool
            // drivers are listed.
            ArchiveForm.Submit(c, "txtKey", "1365500000", "btnSearch", "x");
            Assert.Equal(3, Regex.Matches(c.Html, "<td>邀测池").Count);
            // Only 乙 is left: 甲's latest invitation succeeded, which shows the pool filters on the
            // last record and not on any record.
            ArchiveForm.Submit(c, "ddlInviteStatus", "0", "btnSearch", "x");
            Assert.Equal("邀测池乙", ArchiveForm.Rows(c));
            Assert.Contains("<td>失败</td>", c.Html);
            ArchiveForm.Submit(c, "ddlInviteStatus", "-1", "ddlErrorType", "4", "ddlBaseInfoStatus", "3", "btnSearch", "x");
            Assert.Equal("邀测池乙", ArchiveForm.Rows(c));
            // The test's new car type belongs only to 甲. Its row shows the car name, "审核通过" for
            // baseInfoStatus 1, and "成功" for the last invitation.
            ArchiveForm.Submit(c, "ddlErrorType", "-1", "ddlBaseInfoStatus", "-1", "ddlCarType", code.ToString(), "btnSearch", "x");
            Assert.Equal("邀测池甲", ArchiveForm.Rows(c));
            // Whitespace is stripped first, so the adjacent cells can be matched as one string
            // whatever the page's indentation.
            Assert.Contains("<td>邀测车型</td><td>审核通过</td><td>成功</td>", Regex.Replace(c.Html, "\\s+", ""));
            // With isCheckArea on, the city filter applies and leaves only 乙.
            ArchiveForm.Submit(c, "ddlCarType", "-1", "isCheckArea", "on", "hfCity", "110001", "btnSearch", "x");
            Assert.Equal("邀测池乙", ArchiveForm.Rows(c));
            // 甲's last invitation is on 05-03 and 乙's on 05-02, so both fall in the 05-02 to 05-03
            // range.
            ArchiveForm.Submit(c, "ddLastUpdateType", "2", "txtStar", "2004-05-02", "txtEnd", "2004-05-03", "btnSearch", "x");
            Assert.Equal("邀测池甲,邀测池乙", ArchiveForm.Rows(c));
        }

        [Fact]
        public void InvitationPopupRecordsTheCallAndTheDetailListShowsIt()
        {
            string driver = Driver("邀测弹窗", "13655000011", "北京市");
            var c = Open("driverinvitationpopup.aspx?id=" + driver);
            // A failed call: status 0 with error type 3 and a reason. The reply is a linkUrl
            // script that sends the browser back to the same popup.
            ArchiveForm.Submit(c, "ddlStatus", "0", "ddlErrorType", "3", "txtFailReason", "下周再联系", "btnTuresh", "x");
            Assert.Contains("linkUrl(\"操作成功！\", \"driverinvitationpopup.aspx?id=" + driver + "\")", c.Html);
            c.Get("/admin/other/driverInvitation/driverinvitationpopup.aspx?id=" + driver);
            // The second post records a success with a training time, an area and message content
            // on the same driver.
            ArchiveForm.Submit(c, "ddlStatus", "1", "txtTrainTime", "2031-02-03 09:30", "ddlTrainArea", "2", "ddlMessageTemp", "1", "txtMessageContent", "请到朝阳培训", "btnTuresh", "x");
            // Rows are ordered by status. A success shows trainArea and its message content, while
            // a failure shows errorType and errorMessage, and both carry the logged-in admin as
            // invateUser.
            Assert.Equal("0 3 下周再联系 系统管理员,1 2 请到朝阳培训 系统管理员", Q("select group_concat(concat_ws(' ', status, if(status, trainArea, errorType), " +
                "if(status, trainTempMessageContent, errorMessage), invateUser) order by status) from DriverInviteRecord where userId=@p0", driver));
            Assert.Equal("2031-02-03 09:30", Q("select date_format(trainTime, '%Y-%m-%d %H:%i') from DriverInviteRecord where userId=@p0 and status=1", driver));

            c.Get("/admin/other/driverInvitation/driverinvitationdetail_list.aspx?id=" + driver);
            Assert.Equal("邀测弹窗", c.Value("txtDriverName"));
            string list = Regex.Replace(c.Html, "\\s+", "");
            // Whitespace is removed, so the time reads 2031-02-0309:30. Area 2 is rendered as
            // "朝阳-康化桥西北角" and error type 3 as "考虑中-没空,有时间再联系".
            Assert.Contains("<td>成功</td><td>2031-02-0309:30</td><td>朝阳-康化桥西北角</td><td>请到朝阳培训</td>", list);
            Assert.Contains("<td>考虑中-没空,有时间再联系</td><td>下周再联系</td>", list);

            // the document images stay when the page posts back
            site.Execute("update UserBusiness set imgJiashi=uuid() where id=@p0", driver);
            c.Get("/admin/other/driverInvitation/driverinvitationdetail_list.aspx?id=" + driver);
            // A plain postback with no changed fields; the image cell must still be rendered
            // afterwards.
            c.Post();
            Assert.Contains("<td><img src=", c.Html);
        }

        [Fact]
        public void ClaimedDriversAreListedForTheirClaimerUntilGivenUp()
        {
            string driver = Driver("邀测领取", "13655000021", "北京市");
            var c = Open("driverinvitationpool_list.aspx");
            // The pool page carries the logged-in admin's name in hidValue, and the claim call
            // below passes that name as inviteUser.
            Assert.Equal("系统管理员", c.Value("hidValue"));
            // Claims the driver for that admin through the ajax handler, after which the claimed
            // list shows the driver with a link to the invitation popup.
            c.Get("/admin/ajax/admin_ajax.ashx?action=collaruse&id=" + driver + "&inviteUser=" + Uri.EscapeDataString("系统管理员"));
            c.Get("/admin/other/driverInvitation/driverinvitationcollar_list.aspx");
            ArchiveForm.Submit(c, "txtKey", "13655000021", "btnSearch", "x");
            Assert.Equal("邀测领取", ArchiveForm.Rows(c));
            Assert.Contains("driverinvitationpopup.aspx?id=" + driver, c.Html);

            // Once a successful invitation exists, the claimed list marks the driver "已邀约".
            Invite(driver, 1, 0, "系统管理员", "2031-01-01");
            c.Get("/admin/other/driverInvitation/driverinvitationcollar_list.aspx");
            Assert.Contains("已邀约", c.Html);
            // Giving the driver up removes them from the claimed list, which comes back with no
            // rows.
            c.Get("/admin/ajax/admin_ajax.ashx?action=discollaruse&id=" + driver);
            c.Get("/admin/other/driverInvitation/driverinvitationcollar_list.aspx");
            Assert.Equal("", ArchiveForm.Rows(c));
        }

        [Fact]
        public void SignInListTakesTheAdminsSuccessfulInvitationsAndRecordsTheSignIn()
        {
            // Three drivers share the prefix 1365500003: one with a successful invitation by the
            // admin, one whose invitation by the admin failed, and one invited successfully by
            // another user.
            string ok = Driver("邀测签到", "13655000031", "北京市"), failed = Driver("邀测未成", "13655000032", "北京市"), other = Driver("邀测他人", "13655000033", "北京市");
            Invite(ok, 1, 0, "系统管理员", "2031-01-02");
            Invite(failed, 0, 1, "系统管理员", "2031-01-02");
            Invite(other, 1, 0, "邀测员", "2031-01-02");
            string invite = Q("select id from DriverInviteRecord where userId=@p0", ok);
            var c = Open("driverinvitationsignin_list.aspx");
            ArchiveForm.Submit(c, "txtKey", "1365500003", "btnSearch", "x");
            // Only 邀测签到 is listed, so the sign-in list needs both a successful status and the
            // logged-in admin as inviter.
            Assert.Equal("邀测签到", ArchiveForm.Rows(c));
            Assert.Contains("<td>未签到</td>", c.Html);

            // The sign-in popup needs both the driver id and the invitation id, and the record it
            // writes is keyed by both.
            c.Get("/admin/other/driverInvitation/driverinvitationsigninpopup.aspx?id=" + ok + "&inviteId=" + invite);
            ArchiveForm.Submit(c, "ddlStatus", "1", "txtSignInTime", "2031-01-05 09:00", "ddlSignInArea", "3", "btnTuresh", "x");
            Assert.Contains("操作成功！", c.Html);
            // The entered time 2031-01-05 09:00 is read back with seconds as 09:00:00, and
            // signInUser is the logged-in admin.
            Assert.Equal("1 3 2031-01-05 09:00:00 系统管理员", Q("select concat_ws(' ', status, signInArea, signInTime, signInUser) from DriverSignInRecord where inviteId=@p0 and userId=@p1", invite, ok));
            c.Get("/admin/other/driverInvitation/driverinvitationsignin_list.aspx");
            Assert.Contains("已签到（系统管理员）", c.Html);
            c.Get("/admin/other/driverInvitation/driverinvitationdetail_list.aspx?id=" + ok);
            Assert.Contains("<td>已签到</td>", c.Html);
        }
    }
}
