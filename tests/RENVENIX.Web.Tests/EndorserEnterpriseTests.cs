/*
 * Exercises the endorser pages and the enterprise pages of the admin site through a logged-in
 * AdminClient, checking list HTML, exported sheets read by Xls.Sheet, and the database. On the
 * first construction the class seeds a fixed data set once. It holds three endorsers, two shippers
 * referred by the first endorser with their orders, four drivers linked by invitations with their
 * orders, and reward log rows. Later tests reuse that data, so a test that changes a seeded row,
 * such as the endorser edit test, puts it back before it ends. Other tests insert their own rows
 * with distinct names so keyword searches find only those.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static RENVENIX.Web.Tests.Xls;

namespace RENVENIX.Web.Tests
{
    /// <summary>The endorser pages (other/endorserSettings) and the enterprise pages (other/enterprise).</summary>
    [Collection("site")]
    public class EndorserEnterpriseTests
    {
        /// <summary>
        /// Fixed ids let the seed and the tests refer to the same rows. E is for endorsers, S for
        /// shippers, D for drivers, and Student is the professionId given to E1 and E3.
        /// </summary>
        private const string E1 = "e1800000-0000-0000-0000-000000000001", E2 = "e1800000-0000-0000-0000-000000000002", E3 = "e1800000-0000-0000-0000-000000000003",
            S1 = "e1810000-0000-0000-0000-000000000001", S2 = "e1810000-0000-0000-0000-000000000002",
            D1 = "e1820000-0000-0000-0000-000000000001", D2 = "e1820000-0000-0000-0000-000000000002", D3 = "e1820000-0000-0000-0000-000000000003", D4 = "e1820000-0000-0000-0000-000000000004",
            Student = "e1000000-0000-0000-0000-000000000001", NoProfession = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Static because xUnit creates a new instance for every test. The first constructor call
        /// seeds and sets the flag, and later calls return at once.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public EndorserEnterpriseTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            // E1 is unlocked with flag '1' and amount 100, E2 is locked with flag '0' and no
            // profession, and E3 is unlocked. Their creation dates are 05-01, 05-03 and 05-05,
            // which gives the newest-first order the lists show.
            site.Execute("insert into Endorser (id, name, tel, uniqcode, city, professionId, isLock, flag, totalAmount, createTime) values " +
                "(@p0, '代十八甲', '13918000001', 'DS1', '南京市', @p3, 0, '1', 100, '2032-05-01'), (@p1, '代十八乙', '13918000002', 'DS2', '苏州市', null, 1, '0', 50, '2032-05-03'), " +
                "(@p2, '代十八丙', '13918000003', 'DS3', '南京市', @p3, 0, '0', 0, '2032-05-05')", E1, E2, E3, Student);
            site.Execute("insert into UserShipper (id, name, tel, createTime) values (@p0, '荐十八一', '13918000011', '2032-05-02'), (@p1, '荐十八二', '13918000012', '2032-05-03')", S1, S2);
            site.Execute("insert into EndorserCorrelation (id, endorserId, userId, createTime) values (uuid(), @p0, @p1, '2032-05-02'), (uuid(), @p0, @p2, '2032-05-03')", E1, S1, S2);
            // DS-1 (S1, status 11100, terminal 2, car type 1, 南京市) and DS-2 (S2, 11000, terminal
            // 3, car type 2, 苏州市) are finished. DS-3 has status 10000 and no finishTime, and no
            // referred-order list or edit page shows it.
            site.Execute("insert into [Order] (id, orderNo, shipperId, yhName, status, cancelStatus, TerminalType, grType, areaName, grName, totalAmount, createTime, bookTime, finishTime) values " +
                "(uuid(), 'DS-1', @p0, '荐十八一', 11100, 0, 2, 1, '南京市', '司十八', 80, '2032-05-10', '2032-05-11', '2032-05-12'), " +
                "(uuid(), 'DS-2', @p1, '荐十八二', 11000, 0, 3, 2, '苏州市', '司十八', 60, '2032-05-20', '2032-05-21', '2032-05-22'), " +
                "(uuid(), 'DS-3', @p1, '荐十八二', 10000, 0, 3, 2, '苏州市', '司十八', 60, '2032-05-20', '2032-05-21', null)", S1, S2);
            site.Execute("insert into UserBusiness (id, name, tel, city, status, createTime) values (@p0, '邀十八甲', '13918000021', '南京市', 1, '2032-04-01'), " +
                "(@p1, '邀十八乙', '13918000022', '苏州市', 0, '2032-04-02'), (@p2, '被邀十八一', '13918000023', '南京市', 1, '2032-04-03'), (@p3, '被邀十八二', '13918000024', '南京市', 1, '2032-04-04')", D1, D2, D3, D4);
            // D1 invited D3 and D4 under code YS1, and D2 invited D1 on 06-10.
            site.Execute("insert into DriverInviteCorrelation (id, userId, inviteUserId, uniqCode, status, createTime) values " +
                "(uuid(), @p0, @p2, 'YS1', 1, '2032-06-01'), (uuid(), @p0, @p3, 'YS1', 1, '2032-06-03'), (uuid(), @p1, @p0, 'YS2', 1, '2032-06-10')", D1, D2, D3, D4);
            // D3 has two orders and D4 has two, one of which has status 10000. D1's detail page
            // counts 3 finished orders, which leaves out that one.
            site.Execute("insert into [Order] (id, orderNo, businessId, status, cancelStatus, OrderTypes, createTime) values (uuid(), 'YS-1', @p0, 11100, 0, 1, '2032-06-05'), " +
                "(uuid(), 'YS-2', @p0, 11000, 0, 1, '2032-06-06'), (uuid(), 'YS-3', @p1, 11100, 0, 1, '2032-06-07'), (uuid(), 'YS-4', @p1, 10000, 0, 1, '2032-06-07')", D3, D4);
            // D1 gets a referral reward of 20, a first-order reward of 30 and a pending withdrawal
            // of 40. D2 gets a rejected reward of 20.
            site.Execute("insert into DriverInviteAccountLog (id, userId, amount, totalBalance, type, applyStatus, dealStatus, createTime) values " +
                "(uuid(), @p0, 20, 20, 1, 2, 2, '2032-06-01'), (uuid(), @p0, 30, 50, 2, 2, 2, '2032-06-05'), (uuid(), @p0, 40, 10, 0, 1, 1, '2032-06-08'), (uuid(), @p1, 20, 20, 1, 3, 1, '2032-06-10')", D1, D2);
        }

        /// <summary>
        /// Logs in a new client and opens a page under /admin/other/.
        /// </summary>
        private AdminClient Page(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/" + page);
            return c;
        }

        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>The cells of the list rows that hold the given text, one string per row.</summary>
        private static string[] Rows(AdminClient c, string mark)
        {
            // Matches each table row whose first tag after <tr> is <td>, non-greedily up to the
            // first </tr>. Tags become spaces and runs of whitespace collapse, so a row reads as
            // space-separated cell texts, and only rows containing the mark are kept.
            return Regex.Matches(c.Html, "<tr>\\s*<td>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(Regex.Replace(m.Groups[1].Value, "<[^>]+>", " "), "\\s+", " ").Trim()).Where(r => r.Contains(mark)).ToArray();
        }

        /// <summary>
        /// The prefix is inserted into the pattern as regex text, so callers can pass alternatives
        /// or classes such as "QS-\\d". The names come back comma-joined in page order.
        /// </summary>
        private static string Names(string html, string prefix)
        {
            return string.Join(",", Regex.Matches(html, "<td>(" + prefix + "\\w*)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private static string Message(AdminClient c)
        {
            // Returns the first string argument of the first linkUrl or jsprint script call on the
            // page, or an empty string when there is none.
            return Regex.Match(c.Html, "(?:linkUrl|jsprint)\\(\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void EndorsersByKeywordStatusProfessionAndDatesDeleteWithTheirTokenAndExport()
        {
            var c = Page("endorserSettings/endorser_list.aspx");
            string[] search(string key, string lockValue, string profession, string star = "", string end = "")
            {
                // Every filter field is posted on each search, so one call's values do not leak
                // into the next.
                c.Post("txtKey", key, "ddlLock", lockValue, "endorserLock", profession, "txtStar", star, "txtEnd", end, "btnSearch", "x");
                return Regex.Matches(c.Html, "<td>(代十八\\w)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            }
            // With all filters open the three seeded endorsers come back newest first: 丙 (05-05),
            // 乙 (05-03), 甲 (05-01).
            Assert.Equal(new[] { "代十八丙", "代十八乙", "代十八甲" }, search("代十八", "-1", NoProfession));
            // "DS" matches the uniqcode column, and lock 1 leaves only the locked 乙.
            Assert.Equal(new[] { "代十八乙" }, search("DS", "1", NoProfession));
            Assert.Equal(new[] { "代十八丙", "代十八甲" }, search("1391800000", "0", Student));
            // Only 乙 was created inside 05-02 to 05-03.
            Assert.Equal(new[] { "代十八乙" }, search("代十八", "-1", NoProfession, "2032-05-02", "2032-05-03"));
            // The first sheet row is the header, so names are read from the second row on.
            Assert.Equal(new[] { "代十八甲" }, Sheet(c.Download("txtKey", "代十八甲", "ddlLock", "-1", "txtStar", "", "txtEnd", "", "btnExport", "x")).Skip(1).Select(r => r[0]));

            site.Execute("insert into LoginToken (id, userId, type, token) values (uuid(), @p0, 5, 'tok-e3'), (uuid(), @p0, 2, 'tok-e3-driver')", E3);
            // Narrows the list to 丙 so that the first repeater checkbox, ctl00, selects that
            // endorser for deletion.
            search("代十八丙", "-1", NoProfession);
            c.Post("__EVENTTARGET", "btnDelete", "txtKey", "代十八丙", "rptList$ctl00$chkId", "on");
            Assert.Equal("删除数据成功！", Message(c));
            // After deletion the endorser row is gone, along with its type 5 token, while the type
            // 2 token for the same id stays.
            Assert.Equal("0 tok-e3-driver", Q("select concat((select count(*) from Endorser where id=@p0), ' ', (select group_concat(token) from LoginToken where userId=@p0))", E3));
            // flag=0 on the lock call sets E2's isLock to false, where it was seeded as 1.
            c.Get("/admin/ajax/admin_ajax.ashx?action=lockendorser&id=" + E2 + "&flag=0");
            Assert.Equal("False", Q("select isLock from Endorser where id=@p0", E2));
        }

        [Fact]
        public void EndorserEditShowsReferredUsersAndSavesNameAndAmount()
        {
            var c = Page("endorserSettings/endorser_edit.aspx?id=" + E1);
            // E1 referred two shippers, and their orders DS-1 and DS-2 count as finished.
            Assert.Equal("2 2 学生", c.Text("userCount") + " " + c.Text("finishCount") + " " + c.Text("profession"));
            Assert.Equal(new[] { "DS-2", "DS-1" }, Regex.Matches(c.Html, "<td>(DS-\\d)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal("100.00", c.Value("txtEndorserTotalAmount"));
            // Amount 88.5 is stored and read back as 88.50.
            c.Post("txtEndorserName", "代十八甲改", "txtEndorserTotalAmount", "88.5", "btnSubmit", "x");
            Assert.Equal("修改信息成功！", Message(c));
            Assert.Equal("代十八甲改 88.50", Q("select concat_ws(' ', name, totalAmount) from Endorser where id=@p0", E1));
            c.Get("/admin/other/endorserSettings/endorser_edit.aspx?id=" + E1);
            // An empty amount is rejected with a message, and the name posted with it is not saved
            // either.
            c.Post("txtEndorserName", "代十八甲错", "txtEndorserTotalAmount", "", "btnSubmit", "x");
            Assert.Equal("总金额格式不正确！", Message(c));
            Assert.Equal("代十八甲改 88.50", Q("select concat_ws(' ', name, totalAmount) from Endorser where id=@p0", E1));

            // An endorser whose flag is not 1 keeps the amount
            c.Get("/admin/other/endorserSettings/endorser_edit.aspx?id=" + E2);
            // E2's flag is '0', so the amount input is rendered disabled.
            Assert.Contains("disabled", Regex.Match(c.Html, "<input[^>]*name=\"txtEndorserTotalAmount\"[^>]*>").Value);
            c.Post("txtEndorserName", "代十八乙改", "txtEndorserTotalAmount", "999", "btnSubmit", "x");
            // The name is saved while the posted 999 is ignored and the amount stays 50.00.
            Assert.Equal("代十八乙改 50.00", Q("select concat_ws(' ', name, totalAmount) from Endorser where id=@p0", E2));
            // Restores the seeded names, which the endorser list test searches for.
            site.Execute("update Endorser set name='代十八甲' where id=@p0; update Endorser set name='代十八乙' where id=@p1", E1, E2);
        }

        [Fact]
        public void UnbindingTheAlipayAccountWithAReasonSendsAnInAppMessage()
        {
            // E1's bank row has a nickname and E2's has none, so the edit page shows the nickname
            // for E1 and the account number for E2.
            site.Execute("insert into UserBank (id, userId, userType, bankName, bankNo, nickName, createTime) values (uuid(), @p0, 1, '支付宝', '2088000000001818', '十八的支付宝', '2032-05-01'), " +
                "(uuid(), @p1, 1, '支付宝', 'zfb-18', null, '2032-05-01')", E1, E2);
            var c = Page("endorserSettings/endorser_edit.aspx?id=" + E1);
            Assert.Equal("十八的支付宝", c.Value("BondAccount"));
            c.Post("txtRemoveAccount", "账户有误", "btnRemoveAccount", "x");
            Assert.Equal("解除绑定成功！", Message(c));
            // With a reason, the bank row is deleted and a Message row is written with a fixed
            // title and the reason as its content.
            Assert.Equal("0 您的账户解除绑定 账户有误", Q("select concat_ws(' ', (select count(*) from UserBank where userId=@p0), title, content) from Message where userId=@p0", E1));

            // Without a reason the account goes and no message is sent
            c.Get("/admin/other/endorserSettings/endorser_edit.aspx?id=" + E2);
            Assert.Equal("zfb-18", c.Value("BondAccount"));
            c.Post("txtRemoveAccount", "", "btnRemoveAccount", "x");
            Assert.Equal("0 0", Q("select concat_ws(' ', (select count(*) from UserBank where userId=@p0), (select count(*) from Message where userId=@p0))", E2));
            c.Get("/admin/other/endorserSettings/endorser_edit.aspx?id=" + E2);
            // With no bank account left, the unbind button is rendered disabled.
            Assert.Contains("disabled", Regex.Match(c.Html, "<input[^>]*name=\"btnRemoveAccount\"[^>]*>").Value);
        }

        [Fact]
        public void ReferredOrdersByStatusCarTerminalCityAndDatesAndExport()
        {
            var c = Page("endorserSettings/endorserOrder_list.aspx");
            // Starts from a full set of default filter values. Each name/value pair passed in
            // replaces the value of a field already in the list, or is appended when the field is
            // new.
            string search(params string[] fields)
            {
                var all = new[] { "txtKey", "代十八", "ddlStatus", "-1", "ddlCar", "-1", "ddlTerminalType", "-1", "dllOrderWay", "1", "hfCity", "", "txtStar", "", "txtEnd", "", "btnSearch", "x" }.ToList();
                for (int i = 0; i < fields.Length; i += 2)
                {
                    int at = all.IndexOf(fields[i]);
                    if (at < 0) { all.Add(fields[i]); all.Add(fields[i + 1]); } else { all[at + 1] = fields[i + 1]; }
                }
                c.Post(all.ToArray());
                return string.Join(",", Regex.Matches(c.Html, "<td>(DS-\\d)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
            }
            // The defaults list DS-2 and DS-1, newest first, and leave out DS-3.
            Assert.Equal("DS-2,DS-1", search());
            Assert.Equal("DS-1", search("ddlStatus", "11100"));
            Assert.Equal("DS-2", search("ddlCar", "2"));
            Assert.Equal("DS-1", search("ddlTerminalType", "2"));
            // The city value is ignored until isCheckArea is on; with it on, only the 苏州市 order
            // DS-2 remains.
            Assert.Equal("DS-2,DS-1", search("hfCity", "110002"));
            Assert.Equal("DS-2", search("hfCity", "110002", "isCheckArea", "on"));
            // DS-2 was created on 05-20, booked on 05-21 and finished on 05-22. Order way 3 finds
            // it in a 05-22 range, while way 1 finds nothing there.
            Assert.Equal("DS-2", search("dllOrderWay", "3", "txtStar", "2032-05-22", "txtEnd", "2032-05-22"));
            Assert.Equal("", search("dllOrderWay", "1", "txtStar", "2032-05-22", "txtEnd", "2032-05-22"));
            site.Execute("update [Order] set startAddress='始十八', stopAddress='经十八' where orderNo='DS-1'");
            var sheet = Sheet(c.Download("btnExport", "x"));
            Assert.Equal("代言人名字", sheet[0][0]);
            // Export rows are matched by the order number in column 2, so header or summary rows
            // without one are skipped.
            Assert.Equal(new[] { "DS-2", "DS-1" }, sheet.Where(r => r.Length > 2 && r[2].StartsWith("DS-")).Select(r => r[2]));
            // The start and stop addresses written just before appear in columns 6 and 7 of DS-1's
            // row.
            Assert.Equal("始十八 经十八", string.Join(" ", sheet.First(r => r.Length > 7 && r[2] == "DS-1").Skip(6).Take(2)));
        }

        [Fact]
        public void DriverInvitationsListAndTheInvitersDetail()
        {
            var c = Page("endorserSettings/endorserdriver_list.aspx");
            c.Post("txtKey", "邀十八", "txtStar", "", "txtEnd", "", "btnSearch", "x");
            Assert.Equal("邀十八乙,邀十八甲", Names(c.Html, "邀十八"));
            Assert.Contains("endorserdriver_edit.aspx?id=" + D1, c.Html);
            // The range 06-04 to 06-10 holds only D2's invitation (06-10). The seeded creation
            // dates of both drivers are in April, so the filter uses the invitation date.
            c.Post("txtKey", "邀十八", "txtStar", "2032-06-04", "txtEnd", "2032-06-10", "btnSearch", "x");
            Assert.Equal("邀十八乙", Names(c.Html, "邀十八"));
            Assert.Equal(new[] { "邀十八乙" }, Sheet(c.Download("txtKey", "邀十八乙", "btnExport", "x")).Skip(1).Select(r => r[0]));
            // The export takes every page of the drivers the list finds
            c.Post("txtPageNum", "1");
            Assert.Equal(new[] { "邀十八乙", "邀十八甲" }, Sheet(c.Download("txtKey", "邀十八", "txtStar", "", "txtEnd", "", "btnExport", "x")).Skip(1).Select(r => r[0]));

            c.Get("/admin/other/endorserSettings/endorserdriver_edit.aspx?id=" + D1);
            // D1 invited 2 drivers, whose orders without status 10000 number 3, and 50.00 is the
            // sum of D1's rewards of 20 and 30, leaving out the 40 withdrawal.
            Assert.Equal("2 3 50.00", c.Text("inviteCount") + " " + c.Text("finishCount") + " " + c.Text("sumAmount"));
            Assert.Equal("被邀十八二,被邀十八一", Names(c.Html, "被邀十八"));
        }

        [Fact]
        public void RewardLogShowsTotalsAndTheRowsOfADriverAndDates()
        {
            var c = Page("endorserSettings/endorserdriverWidthraw_list.aspx");
            // Sums are taken over the whole table, so the header totals are checked against
            // whatever other tests have also inserted.
            string sum(string where) => Q("select cast(coalesce(sum(amount), 0) as decimal(18,2)) from DriverInviteAccountLog where " + where);
            Assert.Equal(new[] { sum("type=0"), sum("type=2"), sum("type=1"), sum("applyStatus=2"), sum("applyStatus=3") },
                new[] { "totalWithdraw", "totalFirst", "totalBase", "totalIn", "totalDisIn" }.Select(c.Text));
            c.Post("txtKey", "邀十八甲", "txtStar", "", "txtEnd", "", "btnSearch", "x");
            // Cells read name, balance, amount, time, type, application and transfer. The rows
            // show type 0 as "提现", 2 as "首单奖励" and 1 as "推荐奖励", applyStatus 1, 2 and 3 as "待审核",
            // "同意" and "拒绝", and dealStatus 1 and 2 as "未转账" and "已转账".
            Assert.Equal(new[] { "邀十八甲 10.00 40.00 2032-06-08 00:00 提现 待审核 未转账", "邀十八甲 50.00 30.00 2032-06-05 00:00 首单奖励 同意 已转账",
                "邀十八甲 20.00 20.00 2032-06-01 00:00 推荐奖励 同意 已转账" }, Rows(c, "邀十八"));
            Assert.Equal(3, Sheet(c.Download("txtKey", "邀十八甲", "btnExport", "x")).Skip(1).Count(r => r[0] == "邀十八甲"));
            c.Post("txtKey", "13918000022", "txtStar", "2032-06-10", "txtEnd", "2032-06-10", "btnSearch", "x");
            Assert.Equal(new[] { "邀十八乙 20.00 20.00 2032-06-10 00:00 推荐奖励 拒绝 未转账" }, Rows(c, "邀十八"));
            c.Post("txtKey", "无此司机十八", "txtStar", "", "txtEnd", "", "btnSearch", "x");
            // A keyword matching no driver gives no data rows, and the export holds only its
            // header.
            Assert.Empty(Rows(c, "00:00"));
            Assert.Empty(Sheet(c.Download("txtKey", "无此司机十八", "txtStar", "", "txtEnd", "", "btnExport", "x")).Skip(1));
        }

        [Fact]
        public void InviteRewardSettingsAreAddedOncePerCityAndCarAndFiltered()
        {
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 18180001, '十八甲市', 1), (uuid(), 18180002, '十八乙市', 1)");
            string car = Guid.NewGuid().ToString(), car2 = Guid.NewGuid().ToString();
            // Each new car type takes one more than the current highest code, so the two inserts
            // get consecutive new codes.
            site.Execute("insert into CarTypeDictionary (id, code, name, status) select @p0, max(code) + 1, '十八小面', 1 from CarTypeDictionary", car);
            site.Execute("insert into CarTypeDictionary (id, code, name, status) select @p0, max(code) + 1, '十八厢货', 1 from CarTypeDictionary", car2);
            var c = Page("endorserSettings/endorserdriversetting_list.aspx");
            string add(string city, string carId, string amount, string orderAmount)
            {
                // Reloads the page before each add, so every post starts from a fresh form.
                c.Get("/admin/other/endorserSettings/endorserdriversetting_list.aspx");
                c.Post("ddlOpenCity", city, "ddlOpenCar", carId, "txtKey", amount, "txtOrderAmount", orderAmount, "btnAdd", "x");
                return Message(c);
            }
            Assert.Equal("保存成功!", add("18180001", car, "20", "100"));
            Assert.Equal("保存成功!", add("18180001", car2, "30", "150"));
            Assert.Equal("保存成功!", add("18180002", car, "25", "100"));
            // A second setting for the same city and car type is rejected, whatever the amounts.
            Assert.Equal("添加信息已经存在，不可以重复添加!", add("18180001", car, "50", "200"));
            Assert.Equal("输入字符不规范!", add("18180002", car2, "二十", "100"));
            Assert.Equal("输入字符不规范!", add("18180002", car2, "", "100"));
            // No city chosen: the page returns no script message, and the count below shows
            // nothing was added.
            Assert.Equal("", add("-1", car2, "10", "10"));
            Assert.Equal("3", Q("select count(*) from DriverInviteSetting where carTypeId in (@p0, @p1)", car, car2));

            c.Post("ddlOpenCity", "18180001", "ddlOpenCar", NoProfession, "txtKey", "", "txtOrderAmount", "", "btnSearch", "x");
            // Each row is cut before the first " 1 " and the rows are compared after an ordinal
            // sort, so their order on the page is not asserted.
            Assert.Equal(new[] { "十八甲市 十八厢货 30.00 150.00", "十八甲市 十八小面 20.00 100.00" }.OrderBy(r => r, StringComparer.Ordinal),
                Rows(c, "十八").Select(r => r.Substring(0, r.IndexOf(" 1 "))).OrderBy(r => r, StringComparer.Ordinal));
            c.Post("ddlOpenCity", "-1", "ddlOpenCar", car, "txtKey", "25", "txtOrderAmount", "100", "btnSearch", "x");
            Assert.Equal(new[] { "十八乙市" }, Rows(c, "十八").Select(r => r.Split(' ')[0]));
        }

        [Fact]
        public void EnterpriseAccountIsAddedAndEditedWithItsStaffAndTheirOrders()
        {
            var c = Page("enterprise/enterprisesetting_edit.aspx?action=add");
            c.Post("txtName", "十八企业", "txtCode", "91-18", "txtPictureId", "/upload/lic18.jpg", "txtAdminName", "十八管", "txtAdminTel", "13918000031", "txtInviteCode", "INV18",
                "txtChargeName", "十八联", "txtChargeTel", "13918000032", "btnSubmit", "x");
            Assert.Equal("保存成功！", Message(c));
            // The new enterprise stores the logged-in admin's name as followUser, and the admin
            // phone as sysTel.
            string id = Q("select id from EnterpriseSetting where name='十八企业' and creditCode='91-18' and sysTel='13918000031' and followUser='系统管理员'");

            c.Get("/admin/other/enterprise/enterpriseusersetting_list.aspx?id=" + id);
            c.Post("txtName", "十八新员工", "txtTel", "13918000033", "btnSubmit", "x");
            // Adding an existing shipper twice by phone links that shipper once, giving 2 staff
            // links in total.
            for (int i = 0; i < 2; i++)
            {
                c.Post("txtName", "荐十八一", "txtTel", "13918000011", "btnSubmit", "x");
            }
            Assert.Equal("2 1", Q("select concat_ws(' ', count(*), sum(userId=@p1)) from EnterpriseCorrelation where enterpriseId=@p0", id, S1));
            // An unknown phone creates a new shipper with the posted name.
            Assert.Equal("十八新员工", Q("select name from UserShipper where tel='13918000033'"));
            site.Execute("insert into [Order] (id, orderNo, enterpriseId, shipperId, yhName, grName, grType, areaName, status, cancelStatus, isPay, totalAmount, createTime) values " +
                "(uuid(), 'QS-1', @p0, @p1, '荐十八一', '司十八丙', 1, '南京市', 11100, 0, 1, 100, '2032-07-01'), (uuid(), 'QS-2', @p0, @p1, '荐十八一', '司十八丁', 2, '苏州市', 10000, 0, 0, 70, '2032-07-05')", id, S1);

            c.Get("/admin/other/enterprise/enterprisesetting_list.aspx");
            c.Post("txtKey", "十八企业", "btnSearch", "x");
            Assert.StartsWith("十八企业 91-18 十八管 13918000031 0.00 2 2 1 2", Rows(c, "十八企业").Single());
            c.Get("/admin/other/enterprise/enterprisesetting_edit.aspx?id=" + id);
            Assert.Equal("十八企业 2", c.Value("txtName") + " " + c.Value("txtPeopleCount"));
            // Limits the staff check to the table with id "users" so order cells elsewhere on the
            // page are not counted.
            string users = Regex.Match(c.Html, "id=\"users\".*?</table>", RegexOptions.Singleline).Value;
            Assert.Equal("荐十八一,十八新员工", Names(users, "十八新员工|荐十八一"));
            Assert.Equal("QS-2,QS-1", Names(c.Html, "QS-\\d"));
            c.Post("ddlCar", "-1", "txtKey", "司十八丁", "btnSearch", "x");
            Assert.Equal("QS-2", Names(c.Html, "QS-\\d"));
            // The city filter with isCheckArea on removes both enterprise orders.
            c.Post("ddlCar", "-1", "txtKey", "", "hfCity", "101001", "isCheckArea", "on", "btnSearch", "x");
            Assert.Equal("", Names(c.Html, "QS-\\d"));
            // In the export, order numbers are in column 10.
            Assert.Equal(new[] { "QS-2", "QS-1" }, Sheet(c.Download("ddlCar", "-1", "txtKey", "", "hfCity", "", "btnExport", "x")).Skip(1).Select(r => r[10]));

            c.Post("txtName", "十八企业改", "txtCode", "91-18", "txtChargeName", "十八联二", "btnSubmit", "x");
            Assert.Equal("十八企业改 十八联二", Q("select concat_ws(' ', name, chargeName) from EnterpriseSetting where id=@p0", id));
        }

        [Fact]
        public void TopUpWritesARecordAndRaisesTheBalanceByAmountAndGift()
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into EnterpriseSetting (id, name, balance, createTime) values (@p0, '十八充值企业', 100, '2032-01-01')", id);
            site.Execute("insert into [Order] (id, orderNo, enterpriseId, status, cancelStatus, isPay, totalAmount, createTime) values (uuid(), 'QR-1', @p0, 11100, 0, 1, 40, '2032-07-01'), " +
                "(uuid(), 'QR-2', @p0, 10000, 0, 0, 70, '2032-07-02')", id);
            var c = Page("enterprise/enterprisemanager_list.aspx");
            c.Post("txtKey", "十八充值", "btnSearch", "x");
            Assert.StartsWith("十八充值企业", Rows(c, "十八充值企业").Single());
            c.Get("/admin/other/enterprise/enterpriserecharge_edit.aspx?id=" + id);
            Assert.Equal("100.00", c.Value("txtBalance"));
            // Balance 100 plus 50 and gift 10, then plus 20 with an empty gift, gives 180. The
            // third post has an empty amount and changes nothing.
            c.Post("txtRecharge", "50", "txtGive", "10", "btnSubmit", "x");
            c.Post("txtRecharge", "20", "txtGive", "", "btnSubmit", "x");
            c.Post("txtRecharge", "", "txtGive", "5", "btnSubmit", "x");
            Assert.Equal("180.00", Q("select balance from EnterpriseSetting where id=@p0", id));
            // Only the first two posts leave a record; the empty gift is stored as 0.00.
            Assert.Equal("50.00 10.00 1 admin,20.00 0.00 1 admin", Q("select group_concat(concat_ws(' ', amount, giveAmount, status, operatorUser) order by id) from EnterpriseRechargeRecord where enterpriseId=@p0", id));

            c.Get("/admin/other/enterprise/enterprisemanager_edit.aspx?id=" + id);
            // The recharge field shows 40.00, which matches QR-1 (paid, 40) and not QR-2 (unpaid,
            // 70).
            Assert.Equal("180.00 40.00", c.Value("txtBalance") + " " + c.Value("txtRecharge"));
            Assert.Equal(2, Regex.Matches(c.Html, "已到账").Count);
            Assert.Equal("QR-2,QR-1", Names(c.Html, "QR-\\d"));
        }

        [Fact]
        public void CooperationRequestsByNameAndCity()
        {
            site.Execute("insert into EnterpriseCooperation (id, name, city, status, createTime) values (uuid(), '合十八甲', '南京市', 0, '2032-08-01'), " +
                "(uuid(), '合十八乙', '苏州市', 1, '2032-08-02'), (@p0, '合十八丙', '南京市', 0, '2032-08-03')", "e1830000-0000-0000-0000-000000000003");
            var c = Page("enterprise/EnterpriseCooperation_list.aspx");
            // Without isCheckArea the city value is ignored, so all three requests come back
            // newest first.
            c.Post("txtKey", "合十八", "hfCity", "南京市", "btnSearch", "x");
            Assert.Equal(new[] { "合十八丙 南京市 待处理", "合十八乙 苏州市 已处理", "合十八甲 南京市 待处理" }, Rows(c, "合十八").Select(r => r.Substring(0, r.IndexOf(" 2032"))));
            c.Post("txtKey", "合十八", "hfCity", "南京市", "isCheckArea", "on", "btnSearch", "x");
            Assert.Equal("合十八丙,合十八甲", Names(c.Html, "合十八"));
            // The lock call marks the request as handled, and the list then shows "已处理".
            c.Get("/admin/ajax/admin_ajax.ashx?action=lockenterprisecooperation&id=e1830000-0000-0000-0000-000000000003");
            c.Get("/admin/other/enterprise/EnterpriseCooperation_list.aspx");
            c.Post("txtKey", "合十八丙", "hfCity", "", "btnSearch", "x");
            Assert.Contains("已处理", Rows(c, "合十八丙").Single());
        }
    }
}
