/*
 * Runs the admin customer center pages through a logged-in AdminClient, seeding questions and
 * feedback with direct SQL and then checking the pages' HTML and the saved rows. Question and
 * Feedback insert rows. Open logs in and loads a page so that ArchiveForm.Submit has a form to
 * post back from. Q reads results back as text. The "site" collection fixture and its database are
 * shared with the other test classes in that collection, so each test narrows its queries and
 * regexes to text starting with 客测 that only it uses.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The customer center pages of other/customerCenter: the FAQ setup and the handling of users' feedback.</summary>
    [Collection("site")]
    public class CustomerCenterTests
    {
        /// <summary>
        /// Fixed user ids used as userId on feedback rows; only the feedback list test also inserts
        /// matching user rows, so it can check the names and links shown.
        /// </summary>
        private const string Driver = "cc000000-0000-0000-0000-000000000001", Shipper = "cc000000-0000-0000-0000-000000000002", Worker = "cc000000-0000-0000-0000-000000000003";
        private readonly SiteFixture site;

        public CustomerCenterTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Turns a scalar into text so tests can compare concatenated columns as one string; a null
        /// or DBNull result becomes an empty string.
        /// </summary>
        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        private AdminClient Open(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/customerCenter/" + page);
            return c;
        }

        private string Question(string text)
        {
            string id = Guid.NewGuid().ToString();
            // reciveType '1' with questionType 2 is shown on the question list as 司机端 and 订单相关, as
            // the list test asserts.
            site.Execute("insert into CustomerCenterQuestion (id, reciveType, questionType, [describe], createTime) values (@p0, '1', 2, @p1, now())", id, text);
            return id;
        }

        private string Feedback(string question, string user, string type, int status, string time)
        {
            string id = Guid.NewGuid().ToString();
            // createTime is passed as text so tests control which date filters a row falls into;
            // status 0 shows as 待处理 and 1 as 已处理 on the edit page.
            site.Execute("insert into CustomerCenterQuestionRecord (id, customerCenterQuestionId, userId, reciveType, status, createTime) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                id, question, user, type, status, time);
            return id;
        }

        /// <summary>The value of the reason box labelled with the given title.</summary>
        private static string Reason(AdminClient c, string title)
        {
            // Captures the value of the chkReason checkbox whose self-closing tag is directly
            // followed by the title text; if nothing matches, Groups[1].Value is an empty string.
            return Regex.Match(c.Html, "name=\"chkReason\" value=\"([^\"]+)\"[^>]*/>" + title).Groups[1].Value;
        }

        [Fact]
        public void ReasonsAreAddedAndAQuestionKeepsTheTickedOnesAcrossAnEdit()
        {
            var c = Open("customerunsolvedreason_list.aspx");
            ArchiveForm.Submit(c, "txtReason", "客测原因甲", "btnSubmit", "x");
            ArchiveForm.Submit(c, "txtReason", "客测原因乙", "btnSubmit", "x");
            Assert.Equal("2", Q("select count(*) from CustomerCenterUnsolved where title like '客测原因%'"));

            c.Get("/admin/other/customerCenter/customerquestionsetting_edit.aspx");
            // The reason ids exist only after the two adds above, so they are read from the edit
            // page and posted back as the ticked values.
            string a = Reason(c, "客测原因甲"), b = Reason(c, "客测原因乙");
            // Repeating the chkReason key posts both ticked boxes. With audience 2, the type is
            // read from ddlStarLevelC, so questionType becomes 4.
            ArchiveForm.Submit(c, "rbReciveType", "2", "ddlStarLevelC", "4", "txtDescribetion", "客测怎么开发票", "txtContent", "订单里申请",
                "chkReason", a, "chkReason", b, "btnSubmit", "x");
            Assert.Contains("linkUrl(\"保存成功！\", \"customerquestionsetting_list.aspx\")", c.Html);
            string id = Q("select id from CustomerCenterQuestion where [describe]='客测怎么开发票'");
            string reasons = "select group_concat(u.title order by u.title) from CustomerCenterUnsolvedCorrelation r join CustomerCenterUnsolved u on u.id=r.customerCenterUnsolvedId where r.customerCenterQuestionId=@p0";
            // group_concat orders the titles as the database sorts them, so the expected string
            // does not depend on the order in which the boxes were posted.
            Assert.Equal("客测原因乙,客测原因甲", Q(reasons, id));
            Assert.Equal("2 4 订单里申请", Q("select concat_ws(' ', reciveType, questionType, answer) from CustomerCenterQuestion where id=@p0", id));

            c.Get("/admin/other/customerCenter/customerquestionsetting_edit.aspx?action=edit&id=" + id);
            // hidValue carries the ids of the ticked reasons separated by commas: two after the
            // first save.
            Assert.Equal(2, c.Value("hidValue").Split(',').Length);
            Assert.Matches("value=\"2\" checked=\"checked\"", c.Html);
            ArchiveForm.Submit(c, "rbReciveType", "1", "ddlStarLevelB", "2", "txtDescribetion", "客测怎么取消", "txtContent", "点取消", "chkReason", b, "btnSubmit", "x");
            // The edit replaces the correlations rather than adding to them, so only 乙 remains.
            Assert.Equal("客测原因乙", Q(reasons, id));
            // count(*) of 1 shows the edit updated the row in place. Audience 1 takes its type
            // from ddlStarLevelB (2).
            Assert.Equal("1 2 客测怎么取消 1", Q("select concat_ws(' ', reciveType, questionType, [describe], count(*)) from CustomerCenterQuestion where id=@p0", id));
        }

        [Fact]
        public void QuestionListNamesTheTypeByAudienceAndCountsFeedbackByStatus()
        {
            string q = Question("客测计数问题");
            Feedback(q, Driver, "1", 0, "2001-01-01");
            Feedback(q, Driver, "1", 0, "2001-01-02");
            Feedback(q, Driver, "1", 1, "2001-01-03");
            var c = Open("customerquestionsetting_list.aspx");
            // The tempered token keeps the match from crossing a </tr>, so it starts at the row
            // that holds the question text.
            string row = Regex.Match(c.Html, "<tr>(?:(?!</tr>).)*客测计数问题.*?</tr>", RegexOptions.Singleline).Value;
            // The first five cells are audience, type, description, pending count (two status-0
            // rows) and handled count (one status-1 row).
            Assert.Equal("司机端 订单相关 客测计数问题 2 1", string.Join(" ", Regex.Matches(row, "<td>([^<]+)</td>").Cast<Match>().Take(5).Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void FeedbackListFiltersByStatusAudienceDatesAndNicknameAndLinksTheUserPages()
        {
            site.Execute("insert into UserBusiness (id, name, tel, city, createTime) values (@p0, '客测司机', '13966000001', '北京市', now())", Driver);
            site.Execute("insert into UserShipper (id, name, tel, createTime) values (@p0, '客测货主', '13966000002', now())", Shipper);
            site.Execute("insert into UserWorker (id, name, tel, createTime) values (@p0, '客测工人', '13966000003', now())", Worker);
            string q = Question("客测反馈问题");
            Feedback(q, Driver, "1", 0, "2002-03-01 10:00");
            Feedback(q, Shipper, "2", 0, "2002-03-02 10:00");
            Feedback(q, Worker, "3", 1, "2002-03-03 10:00");
            var c = Open("customerquestionrecord_list.aspx");
            // Lists the linked user names in page order, so each assertion checks both the filter
            // and the ordering.
            string Users() => string.Join(",", Regex.Matches(c.Html, "'>(客测\\w+)</a>").Cast<Match>().Select(m => m.Groups[1].Value));
            // The end date 03-03 still includes the 10:00 record of that day; rows come newest
            // first: worker, shipper, driver.
            ArchiveForm.Submit(c, "txtStar", "2002-03-01", "txtEnd", "2002-03-03", "btnSearch", "x");
            Assert.Equal("客测工人,客测货主,客测司机", Users());
            // The driver link carries the city, URL-encoded, and the ampersand is HTML-encoded.
            Assert.Contains("../../user/driver_edit.aspx?id=" + Driver + "&amp;city=%e5%8c%97%e4%ba%ac%e5%b8%82'>", c.Html);
            Assert.Contains("../../user/shipper_edit.aspx?id=" + Shipper + "'>", c.Html);
            Assert.Contains("../../user/worker_edit.aspx?id=" + Worker + "'>", c.Html);
            Assert.Contains("<td>13966000003</td>", c.Html);
            ArchiveForm.Submit(c, "ddlDeal", "0", "btnSearch", "x");
            Assert.Equal("客测货主,客测司机", Users());
            // -1 clears the status filter, and type 3 keeps only the worker's record.
            ArchiveForm.Submit(c, "ddlDeal", "-1", "ddlType", "3", "btnSearch", "x");
            Assert.Equal("客测工人", Users());
            // The end date moves back to 03-02, and the nickname search then leaves only the
            // driver.
            ArchiveForm.Submit(c, "ddlType", "-1", "txtEnd", "2002-03-02", "ddlcoloum", "userName", "txtKey", "客测司机", "btnSearch", "x");
            Assert.Equal("客测司机", Users());
            ArchiveForm.Submit(c, "ddlcoloum", "userName", "txtKey", "客测无此人", "btnSearch", "x");
            Assert.Equal("", Users());
        }

        [Fact]
        public void HandlingFeedbackRecordsTheReplyAndOperatorAndEndsTheHandling()
        {
            string id = Feedback(Question("客测处理问题"), Shipper, "2", 0, "2003-01-01");
            var c = Open("customerquestionrecord_edit.aspx?id=" + id);
            Assert.Equal("待处理", c.Text("status"));
            ArchiveForm.Submit(c, "txtStatusMsg", "已电话联系", "btnSubmit", "x");
            // Handling sets status 1, stores the reply as reason, records the logged-in operator,
            // and sets operateTime (the last field is 1).
            Assert.Equal("1 已电话联系 admin 1", Q("select concat_ws(' ', status, reason, operateUser, operateTime is not null) from CustomerCenterQuestionRecord where id=@p0", id));
            c.Get("/admin/other/customerCenter/customerquestionrecord_edit.aspx?id=" + id);
            Assert.Equal("已处理", c.Text("status"));
            // Once handled, the page no longer offers the submit button, so a record is handled
            // only once.
            Assert.DoesNotContain("btnSubmit", c.Html);
            Assert.Contains("已电话联系", c.Html);
        }
    }
}
