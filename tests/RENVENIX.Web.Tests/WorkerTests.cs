/*
 * Tests the admin worker pages against the shared site. Each test inserts UserWorker rows through
 * Worker under a name prefix of its own, opens a page with a logged-in AdminClient, and posts form
 * fields. It then checks the returned HTML, rows read back with Scalar, or outbox files the site
 * writes under App_Data. Names returns the names in table cells that start with a prefix, in page
 * order, so one assertion covers both filtering and sorting. Form rebuilds what a browser would
 * post from a page's HTML, so an edit page can be saved with only a few fields overridden. Search
 * logs in afresh, opens a list page and posts its search, plus any extra filter fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The worker pages of src/user: the five worker lists, worker_edit, UserWorkerJob, the freeze pop-ups and workerMsg.
    /// </summary>
    [Collection("site")]
    public class WorkerTests
    {
        private readonly SiteFixture site;
        /// <summary>
        /// One Random is shared by every instance. It is not thread-safe, so each use holds its
        /// lock.
        /// </summary>
        private static readonly Random random = new Random();

        public WorkerTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Tel()
        {
            lock (random)
            {
                // "139" followed by eight digits from 10000000 to 99999998 (Next excludes its
                // upper bound) gives an 11-digit number. Tests use it so two workers rarely share
                // a phone number.
                return "139" + random.Next(10000000, 99999999);
            }
        }

        /// <summary>A worker named name (ASCII, so that the .xls exports hold it as plain bytes); returns its id.</summary>
        private string Worker(string name, string city = "深圳市", int block = 0, int vip = 0, decimal rate = 0, string follow = "",
            string picture = "", int clothes = 0, int free = 0, decimal balance = 0, string created = "2024-01-01", decimal amount = 0)
        {
            // A new Guid is the id. mobileId becomes "dev-" plus the name, which the push test
            // reads back from the outbox. The arguments fill @p0 to @p14 in the order of the
            // column list.
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into UserWorker (id, name, tel, salt, pwd, city, mobileId, isBlock, isVIPUser, completeRate, followUser, ImgIdCardInHand, clothesStatus, FreeSnapCount, totalBalance, createTime, totalAmount)"
                + " values (@p0, @p1, @p2, 's', 'p', @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)",
                id, name, Tel(), city, "dev-" + name, block, vip, rate, follow, picture, clothes, free, balance, created, amount);
            return id;
        }

        private string TelOf(string id) => (string)site.Scalar("select tel from UserWorker where id=@p0", id);

        /// <summary>
        /// The column name is pasted into the SQL, so only names written in the tests themselves
        /// belong here.
        /// </summary>
        private object Field(string id, string column) => site.Scalar("select " + column + " from UserWorker where id=@p0", id);

        /// <summary>The fields a browser posts: text inputs, checked radios and boxes, chosen options.</summary>
        private static Dictionary<string, string> Form(string html, params string[] nameValues)
        {
            // Later entries overwrite earlier ones under the same name, so the last matching input
            // wins.
            var d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input([^>]*)>"))
            {
                string a = m.Groups[1].Value, type = Attr(a, "type") ?? "text", name = Attr(a, "name");
                // Submit and hidden inputs are skipped. Radios and checkboxes count only when
                // their tag holds "checked", as a browser posts only those; every other input is
                // kept.
                if (name != null && type != "submit" && type != "hidden" && (a.Contains("checked") || (type != "radio" && type != "checkbox")))
                {
                    // A missing value posts as empty for text and password inputs, and as "on" for
                    // a checked box or radio, the browser default.
                    d[name] = Attr(a, "value") ?? (type == "text" || type == "password" ? "" : "on");
                }
            }
            // The pattern matches only selects whose name is the first attribute, and reads their
            // options lazily up to the first closing tag.
            foreach (Match m in Regex.Matches(html, "<select name=\"(\\w+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // Only an option written with selected before value is found. A select with no
                // chosen option is left out of the form.
                var chosen = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (chosen.Success)
                {
                    d[m.Groups[1].Value] = HttpUtility.HtmlDecode(chosen.Groups[1].Value);
                }
            }
            // Overrides come last so they win over what the page holds. The array must hold
            // name-value pairs; an odd length throws on the missing value.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                d[nameValues[i]] = nameValues[i + 1];
            }
            return d;
        }

        private static string Attr(string a, string name)
        {
            // Matches name="...", so Attr(a, "name") returns the decoded value, or null when the
            // attribute is absent.
            var m = Regex.Match(a, name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The names in the list table, in their order.</summary>
        private static List<string> Names(AdminClient c, string prefix)
        {
            // A cell counts only when its whole text is the prefix plus word characters. With
            // "Wl", cells such as WlA and WlB are taken and other tests' workers are not.
            return Regex.Matches(c.Html, "<td>(" + prefix + "\\w*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private AdminClient Search(string page, string key, params string[] nameValues)
        {
            // Each call logs in a new client, so no search or paging state carries over from an
            // earlier search.
            var c = site.Client().Login();
            c.Get("/admin/user/" + page + ".aspx");
            c.Post(new[] { "txtKey", key, "btnSearch", "查询" }.Concat(nameValues).ToArray());
            return c;
        }

        [Fact]
        public void WorkerListFiltersSortsAndPages()
        {
            // The three workers differ in creation order, amount, block, VIP and free-snap count,
            // so each filter below singles out a different set.
            Worker("WlA", block: 1, created: "2024-01-01", amount: 5);
            Worker("WlB", city: "广州市", free: 2, created: "2024-02-01", amount: 30);
            Worker("WlC", vip: 1, created: "2024-03-01", amount: 10);
            // With no filter the newest worker comes first: WlC, then WlB, then WlA.
            Assert.Equal(new[] { "WlC", "WlB", "WlA" }, Names(Search("worker_list", "Wl"), "Wl"));
            Assert.Equal(new[] { "WlA" }, Names(Search("worker_list", "Wl", "ddIsBlock", "1"), "Wl"));
            Assert.Equal(new[] { "WlC" }, Names(Search("worker_list", "Wl", "ddIsVipUser", "1"), "Wl"));
            // WlB is the only one with free snaps (2), and cbvip keeps just it.
            Assert.Equal(new[] { "WlB" }, Names(Search("worker_list", "Wl", "cbvip", "on"), "Wl"));
            // WlC was created on the end day and is listed, so the end of the range includes that
            // whole day.
            Assert.Equal(new[] { "WlC", "WlB" }, Names(Search("worker_list", "Wl", "txtStar", "2024-02-01", "txtEnd", "2024-03-01"), "Wl"));
            // Order option 2 follows amount upward: WlA at 5, WlC at 10, WlB at 30.
            Assert.Equal(new[] { "WlA", "WlC", "WlB" }, Names(Search("worker_list", "Wl", "ddlWorkerOrderCounts", "2"), "Wl"));

            // Paging is checked on a client that has just searched: pageSize 2 shows the two
            // newest, and the link to page 2 leads to the last one.
            var c = Search("worker_list", "Wl");
            c.Get("/admin/user/worker_list.aspx?pageSize=2");
            Assert.Equal(new[] { "WlC", "WlB" }, Names(c, "Wl"));
            Assert.Contains("worker_list.aspx?page=2", c.Html);
            c.Get("/admin/user/worker_list.aspx?page=2");
            Assert.Equal(new[] { "WlA" }, Names(c, "Wl"));
        }

        [Fact]
        public void WorkerListRegionFilterUsesTheChosenCityAndDistrict()
        {
            // The insert and last_insert_id run as one batch, so the scalar is the new row's id.
            long province = Convert.ToInt64(site.Scalar("insert into City (name, pid, level) values (@p0, 0, 1); select last_insert_id()", "九省"));
            long city = Convert.ToInt64(site.Scalar("insert into City (name, pid, level) values (@p0, @p1, 2); select last_insert_id()", "九市", province));
            string inCity = Worker("WrA", city: "九市");
            Worker("WrB", city: "他市");
            // Only WrA gets an area name that holds the province and city names.
            site.Execute("update UserWorker set areaName=@p1 where id=@p0", inCity, "九省九市九区");
            // Filtering by the city id or by the province id both leave only WrA.
            Assert.Equal(new[] { "WrA" }, Names(Search("worker_list", "Wr", "hfCity", city.ToString()), "Wr"));
            Assert.Equal(new[] { "WrA" }, Names(Search("worker_list", "Wr", "hfProvince", province.ToString()), "Wr"));
        }

        [Fact]
        public void ExportsGiveTheListedRows()
        {
            // Only WxA has a free snap, so the cbvip export must hold its phone number and not
            // WxB's. WxC is blocked.
            string a = TelOf(Worker("WxA", free: 1)), b = TelOf(Worker("WxB")), blocked = TelOf(Worker("WxC", block: 1));
            var c = Search("worker_list", "Wx", "cbvip", "on");
            // The export reply is read as text. The phone numbers are ASCII, so they appear in it
            // as plain bytes.
            c.Post("txtKey", "Wx", "cbvip", "on", "btnExport", "导出");
            Assert.Contains(a, c.Html);
            Assert.DoesNotContain(b, c.Html);
            // An admin tied to a city exports only that city's workers, as his list shows.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) values (1, 1, 'areaadminwx', sha2(concat('pass', 's'), 256), 's', '广州市经理', 0, now(), '广州市')");
            string gz = TelOf(Worker("WxD", city: "广州市", free: 1));
            // This admin is tied to one city, so the same export yields that city's worker and
            // leaves out WxA from another city.
            var area = site.Client().Login("areaadminwx", "pass", "广州市经理");
            area.Get("/admin/user/worker_list.aspx");
            area.Post("txtKey", "Wx", "cbvip", "on", "btnExport", "导出");
            Assert.Contains(gz, area.Html);
            Assert.DoesNotContain(a, area.Html);

            // The blocked list exports only blocked workers, so WxC's number is present and WxA's
            // is not.
            c = Search("workerBlock_list", "Wx");
            c.Post("txtKey", "Wx", "btnExport", "导出");
            Assert.Contains(blocked, c.Html);
            Assert.DoesNotContain(a, c.Html);
        }

        [Fact]
        public void BlockAndPictureListsKeepToTheirWorkers()
        {
            Worker("WbA", block: 1);
            Worker("WbB");
            Worker("WbC", picture: "http://img/1.jpg", clothes: 1);
            // WbE is blocked, carries a picture and is created a day later than the rest, so it
            // heads the block list.
            string d = TelOf(Worker("WbD", picture: "http://img/2.jpg", clothes: 2)), e = TelOf(Worker("WbE", picture: "http://img/3.jpg", block: 1, created: "2024-01-02"));
            Assert.Equal(new[] { "WbE", "WbA" }, Names(Search("workerBlock_list", "Wb"), "Wb"));
            var c = Search("workerpic_list", "Wb");
            // The picture list holds WbD and WbC but not WbE, though WbE has a picture too; the
            // export below leaves it out as well.
            Assert.Equal(new[] { "WbD", "WbC" }, Names(c, "Wb"));
            c.Post("txtKey", "Wb", "btnExport", "导出");
            Assert.Contains(d, c.Html);
            Assert.DoesNotContain(e, c.Html);
        }

        [Fact]
        public void VipListsFilterByCompletionFollowerAndExpiry()
        {
            // Completion rates 0.8 and 0.4, and WvB created later, set up the rate filters and the
            // default order.
            string a = Worker("WvA", vip: 1, rate: 0.8m, follow: "跟进甲"), b = Worker("WvB", vip: 1, rate: 0.4m, follow: "跟进乙", created: "2024-02-01");
            Worker("WvC");
            // WvA's VIP term ends ten days from now, WvB's three days from now.
            site.Execute("insert into WorkerVIPSettingCorrelation (id, userId, amount, serviceDays, startTime, endTime) values (uuid(), @p0, 99, 30, now(), date_add(now(), interval 10 day)), (uuid(), @p1, 99, 30, now(), date_add(now(), interval 3 day))", a, b);
            Assert.Equal(new[] { "WvB", "WvA" }, Names(Search("workervip_list", "Wv"), "Wv"));
            // With 60, txtNum keeps only the 0.8 rate and txtNum2 only the 0.4 rate.
            Assert.Equal(new[] { "WvA" }, Names(Search("workervip_list", "Wv", "txtNum", "60"), "Wv"));
            Assert.Equal(new[] { "WvB" }, Names(Search("workervip_list", "Wv", "txtNum2", "60"), "Wv"));
            Assert.Equal(new[] { "WvA", "WvB" }, Names(Search("workervip_list", "Wv", "ddlWorkerOrderCounts", "3"), "Wv"));
            // On the expiry list, ddIsVipUser filters by follower name, here picking WvB's
            // follower.
            Assert.Equal(new[] { "WvB" }, Names(Search("workervipExpire_list", "Wv", "ddIsVipUser", "跟进乙"), "Wv"));
            // Order option 8 puts WvB, with three days left, before WvA, with ten.
            var c = Search("workervipExpire_list", "Wv", "ddlWorkerOrderCounts", "8");
            Assert.Equal(new[] { "WvB", "WvA" }, Names(c, "Wv"));
            // Whitespace is stripped so that adjacent cells can be matched: WvB's row shows 3 days
            // left, then its follower.
            Assert.Matches("<td>WvB</td>(.*?)<td>3</td><td>跟进乙</td>", Regex.Replace(c.Html, "\\s+", ""));
        }

        [Fact]
        public void EditWorkerSavesProfileJobChecksAndLogs()
        {
            string id = Worker("WeA");
            string cleaning = Guid.NewGuid().ToString(), moving = Guid.NewGuid().ToString();
            // Two worker types are made, differing in isCanServicesItem, each with a job check
            // under review.
            site.Execute("insert into WorkerTypeDictionary (id, code, name, isCanServicesItem) values (@p0, 9101, '九号保洁', 0), (@p1, 9102, '九号搬运', 1)", cleaning, moving);
            string job1 = Guid.NewGuid().ToString(), job2 = Guid.NewGuid().ToString();
            site.Execute("insert into UserWorkerJobCheck (id, userid, workerTypeId, status, statusMsg, createTime) values (@p0, @p2, @p3, 3, '审核中', now()), (@p1, @p2, @p4, 3, '审核中', now())", job1, job2, id, cleaning, moving);
            // The order's businessId is the worker, so it appears on the worker's edit page.
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, businessId, totalAmount, createTime) values (uuid(), 'W9ORDER1', 3, 30700, @p0, 88, now())", id);

            var c = site.Client().Login();
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            Assert.Contains("W9ORDER1", c.Html);
            Assert.Contains("九号搬运", c.Html);
            // jobcheckStr lists "checkId|status," for each check; both checks are set to 2 here.
            c.Post(Form(c.Html, "txtWorkerName", "WeA2", "txtWorkerIdCard", "440300199001011234", "txtCityName", "广州市", "rbStatus", "1",
                "rbBaseInfoStatus", "1", "txtBaseInfoStatus", "资料齐全", "txtFreeSnap", "3", "rbAddWhiteList", "1", "btnSubmit", "保存",
                "jobcheckStr", job1 + "|2," + job2 + "|2,"));
            Assert.Contains("修改信息成功！", c.Html);
            // Eight columns are read in this order and joined with "|". isVIPUser comes back as a
            // bool and prints as True.
            Assert.Equal("WeA2|440300199001011234|广州市|1|1|4|3|True", string.Join("|", new[] { "name", "idCard", "city", "status", "baseInfoStatus", "auditFaildType", "FreeSnapCount", "isVIPUser" }.Select(col => Field(id, col))));
            // The same status 2 yields different messages for the two checks: pass for one, failed
            // authentication for the other.
            Assert.Equal("审核通过", site.Scalar("select statusMsg from UserWorkerJobCheck where id=@p0", job1));
            Assert.Equal("认证失败", site.Scalar("select statusMsg from UserWorkerJobCheck where id=@p0", job2));
            // rbAddWhiteList 1 adds one SpecialUser row of type 1 for the worker.
            Assert.Equal(1L, site.Scalar("select count(*) from SpecialUser where userId=@p0 and type=1", id));
            Assert.Equal(1L, site.Scalar("select count(*) from ManagerLog where content_key=@p0 and action_type='修改'", id));
            // The base-info remark is sent to the worker as a message of getType 4.
            Assert.Equal("资料齐全", site.Scalar("select content from Message where userId=@p0 and getType=4", id));
        }

        [Fact]
        public void EditWorkerRefusesBadInput()
        {
            string id = Worker("WfA"), other = TelOf(Worker("WfB"));
            var c = site.Client().Login();
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            // The first page is kept so that each refused post below starts from the same form.
            string page = c.Html;
            // Failing the base info without a failure type is refused.
            c.Post(Form(page, "rbBaseInfoStatus", "2", "txtWorkerName", "changed", "btnSubmit", "保存"));
            Assert.Contains("请选择不通过类型！", c.Html);
            // Taking another worker's phone number is refused.
            c.Post(Form(page, "tbtel", other, "txtWorkerName", "changed", "btnSubmit", "保存"));
            Assert.Contains("手机号已注册，请先注销原绑定手机号！", c.Html);
            // Setting the bond status to 1 here is refused.
            c.Post(Form(page, "rbBondStatus", "1", "txtWorkerName", "changed", "btnSubmit", "保存"));
            Assert.Contains("请重新编辑保证金状态！", c.Html);
            // None of the three refused posts changed the name, base-info status or bond status.
            Assert.Equal("WfA|0|0", Field(id, "name") + "|" + Field(id, "baseInfoStatus") + "|" + Field(id, "bondStatus"));

            string tel = TelOf(id);
            // Cancelling the account rewrites the phone number into a form holding "zhuxiao".
            c.Post(Form(page, "rbZhuxiao", "1", "btnSubmit", "保存"));
            Assert.Contains("zhuxiao", (string)Field(id, "tel"));
            // Reopened and saved with the cancellation turned off, the worker gets the plain number back.
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            // The form is rebuilt from the reopened page, so it carries the rewritten state.
            c.Post(Form(c.Html, "rbZhuxiao", "0", "btnSubmit", "保存"));
            Assert.Equal(tel, Field(id, "tel"));
        }

        [Fact]
        public void BalanceAndBondDeductionsNeedEnoughMoney()
        {
            string id = Worker("WmA", balance: 100);
            // The 200 in BargainLog is the bond that the deductions below draw on.
            site.Execute("insert into BargainLog (id, userId, bargainType, amount, status, insertTime) values (uuid(), @p0, 2, 200, 0, now())", id);
            site.Execute("update UserWorker set bondStatus=1 where id=@p0", id);
            var c = site.Client().Login();
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            // 500 is more than the balance of 100, so the deduction is refused.
            c.Post("txtMinus", "500", "txtReason", "测试", "btnMinus", "扣减余额");
            Assert.Contains("工人余额不足！", c.Html);
            // Text that is not a number is refused as an invalid amount.
            c.Post("txtMinus", "abc", "txtReason", "测试", "btnMinus", "扣减余额");
            Assert.Contains("扣款不合法！", c.Html);
            // 100 minus 30 leaves 70, and AccountLog records type 9, the amount, the new balance,
            // the reason and user type 3.
            c.Post("txtMinus", "30", "txtReason", "违规扣款", "btnMinus", "扣减余额");
            Assert.Contains("扣款成功！", c.Html);
            Assert.Equal(70m, Field(id, "totalBalance"));
            Assert.Equal("9|30.00|70.00|违规扣款|3", site.Scalar("select concat(type,'|',amount,'|',totalBalance,'|',remark,'|',userType) from AccountLog where userId=@p0", id));
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            // 300 exceeds the 200 bond, so this is refused.
            c.Post("txtMinus", "300", "txtReason", "赔偿", "btnBondMinus", "扣减保证金");
            Assert.Contains("工人保证金余额不足！", c.Html);
            // 200 minus 50 leaves a bond of 150, and the reason is sent to the worker as a
            // message.
            c.Post("txtMinus", "50", "txtReason", "赔偿", "btnBondMinus", "扣减保证金");
            Assert.Equal(150m, site.Scalar("select amount from BargainLog where userId=@p0", id));
            Assert.Equal("赔偿", site.Scalar("select content from Message where userId=@p0 and title='工人保证金扣款'", id));
        }

        [Fact]
        public void EditWorkerUnbindsAccountsAndClearsItsSmsCodes()
        {
            string id = Worker("WuA"), tel = TelOf(id), other = Tel();
            // Two accounts are bound; the unbind button removes only one of them.
            site.Execute("insert into UserBank (id, userId, userType, bankName, bankNo, createTime) values (uuid(), @p0, 3, '支付宝', 'zfb-9', now()), (uuid(), @p0, 3, '微信', 'wx-9', now())", id);
            // Two codes are stored for the worker's number and one for another number; clearing
            // must touch only the worker's codes.
            site.Execute("insert into sms (id, tel, code, createTime) values (uuid(), @p0, '1', now()), (uuid(), @p0, '2', now()), (uuid(), @p1, '3', now())", tel, other);
            var c = site.Client().Login();
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            c.Post("txtRemoveAccount", "账户异常", "btnRemoveAccount", "解绑支付宝");
            Assert.Contains("解除绑定成功！", c.Html);
            Assert.Equal("微信", site.Scalar("select group_concat(bankName) from UserBank where userId=@p0", id));
            Assert.Equal("账户异常", site.Scalar("select content from Message where userId=@p0 and title='您的账户解除绑定'", id));
            c.Get("/admin/user/worker_edit.aspx?id=" + id);
            c.Post("Button5", "清除短信验证码");
            Assert.Contains("清除成功！", c.Html);
            Assert.Equal(0L, site.Scalar("select count(*) from sms where tel=@p0", tel));
            Assert.Equal(1L, site.Scalar("select count(*) from sms where tel=@p0", other));
        }

        [Fact]
        public void QualificationChecksFilterByNameTypeStatusAndDate()
        {
            string a = Worker("WqA"), b = Worker("WqB"), type = Guid.NewGuid().ToString();
            site.Execute("insert into WorkerTypeDictionary (id, code, name) values (@p0, 9103, '九号水电')", type);
            // WqA has two checks, one of the new type with status 1 and one of an unknown type
            // with status 0. WqB has one of the new type with status 0.
            site.Execute("insert into UserWorkerJobCheck (id, userid, workerTypeId, status, createTime) values (uuid(), @p0, @p2, 1, '2024-05-01'), (uuid(), @p0, uuid(), 0, '2024-05-02'), (uuid(), @p1, @p2, 0, '2024-05-03')", a, b, type);
            // Newest first: WqB's check, then WqA's two.
            Assert.Equal(new[] { "WqB", "WqA", "WqA" }, Names(Search("UserWorkerJob", "Wq"), "Wq"));
            var c = Search("UserWorkerJob", "WqA");
            Assert.Equal(new[] { "WqA", "WqA" }, Names(c, "Wq"));
            Assert.Contains("<td>九号水电</td>", c.Html);
            // Filtering by type code 9103 drops WqA's check of the unknown type.
            Assert.Equal(new[] { "WqB", "WqA" }, Names(Search("UserWorkerJob", "Wq", "ddlWorkertype", "9103"), "Wq"));
            Assert.Equal(new[] { "WqA" }, Names(Search("UserWorkerJob", "Wq", "ddlstatus", "1"), "Wq"));
            // A range of a single day keeps only the check created that day.
            Assert.Equal(new[] { "WqA" }, Names(Search("UserWorkerJob", "Wq", "txtStar", "2024-05-02", "txtEnd", "2024-05-02"), "Wq"));
        }

        [Fact]
        public void FreezeAndUnfreezeWorker()
        {
            string id = Worker("WzA");
            var c = site.Client().Login();
            c.Get("/admin/user/promotWorker_tip.aspx?id=" + id);
            // Duration option 1 is stored as 72 in the block record, which also names the admin
            // who froze the worker.
            c.Post("FreezTimeSelect", "1", "selNote", "0", "txtFreezResult", "多次爽约", "btnTuresh", "确定冻结");
            Assert.Equal(true, Field(id, "isBlock"));
            Assert.Equal("72|0|admin", site.Scalar("select concat(`interval`,'|',status,'|',managerUser) from WorkerBlockRecord where userid=@p0", id));
            // The notice is titled with the name plus 师傅 and has user type 3.
            Assert.Equal("WzA师傅|3", site.Scalar("select concat(title,'|',userType) from Noticetbl where title='WzA师傅'"));
            Assert.Equal("多次爽约", site.Scalar("select title from Message where userId=@p0 and messageType=11", id));

            c.Get("/admin/user/promotWorker_them.aspx?id=" + id);
            // An empty unfreeze reason is refused, and the worker stays blocked.
            c.Post("txtThemResult", "", "btnTuresh", "确定解冻");
            Assert.Contains("解冻原因不能为空！", c.Html);
            Assert.Equal(true, Field(id, "isBlock"));
            c.Post("txtThemResult", "已沟通", "btnTuresh", "确定解冻");
            Assert.Equal(false, Field(id, "isBlock"));
            Assert.Equal("1|已沟通", site.Scalar("select concat(status,'|',remarks) from WorkerBlockRecord where userid=@p0", id));
            // The site writes each text message to this outbox as the phone number, a tab, then
            // the message.
            Assert.Contains(TelOf(id) + "\t您的账号已解冻", File.ReadAllText(Path.Combine(site.SiteDir, "App_Data", "sms-outbox.txt")));

            // The first record's time is moved an hour back before the second freeze.
            site.Execute("update WorkerBlockRecord set createTime=date_sub(createTime, interval 1 hour) where userid=@p0", id);
            c.Get("/admin/user/promotWorker_tip.aspx?id=" + id);
            c.Post("FreezTimeSelect", "2", "selNote", "1", "txtFreezResult", "再次爽约", "btnTuresh", "确定冻结");
            // Duration option 2 is stored as 876000.
            Assert.Equal(876000.0, Convert.ToDouble(site.Scalar("select max(`interval`) from WorkerBlockRecord where userid=@p0", id)));
            c.Get("/admin/user/promotWorker_them.aspx?id=" + id);
            // After this post the worker is not blocked, and no record of the second freeze
            // remains.
            c.Post("txtThemResult", "", "Button1", "不解冻");
            Assert.Equal(false, Field(id, "isBlock"));
            Assert.Equal(0L, site.Scalar("select count(*) from WorkerBlockRecord where userid=@p0 and reason='再次爽约'", id));
        }

        [Fact]
        public void FreezeNeedsReasonAndDuration()
        {
            string id = Worker("WnA");
            var c = site.Client().Login();
            c.Get("/admin/user/promotWorker_tip.aspx?id=" + id);
            // Duration 0 is refused, and so is an empty reason. Neither post blocks the worker or
            // writes a record.
            c.Post("FreezTimeSelect", "0", "selNote", "0", "txtFreezResult", "爽约", "btnTuresh", "确定冻结");
            c.Post("FreezTimeSelect", "1", "selNote", "0", "txtFreezResult", "", "btnTuresh", "确定冻结");
            Assert.Equal(false, Field(id, "isBlock"));
            Assert.Equal(0L, site.Scalar("select count(*) from WorkerBlockRecord where userid=@p0", id));
        }

        [Fact]
        public void PushGoesToEachDistinctWorkerDeviceOfTheCity()
        {
            Worker("WpA", city: "九号城");
            Worker("WpB", city: "九号城");
            string twin = Worker("WpC", city: "九号城");
            Worker("WpD", city: "别城");
            // WpC now shares WpA's device, so the city's three workers use two distinct devices;
            // WpD is in another city.
            site.Execute("update UserWorker set mobileId='dev-WpA' where id=@p0", twin);
            var c = site.Client().Login();
            c.Get("/admin/user/workerMsg.aspx?id=" + HttpUtility.UrlEncode("九号城"));
            c.Post("txtFreezResult", "今晚系统维护", "btnTuresh", "确定推送");
            // The outbox is tab-separated. The last line holding the message gives field 1 as "3"
            // and field 2 as a comma list of device ids.
            string line = File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "jpush-outbox.txt")).Last(l => l.Contains("今晚系统维护"));
            Assert.Equal("3", line.Split('\t')[1]);
            // The device ids are sorted before comparing, so their order in the outbox does not
            // matter.
            Assert.Equal(new[] { "dev-WpA", "dev-WpB" }, line.Split('\t')[2].Split(',').OrderBy(s => s));
        }
    }
}
