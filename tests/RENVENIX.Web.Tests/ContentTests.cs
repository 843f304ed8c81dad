/*
 * Drives the admin pages under /admin/other end to end and checks their messages, listed rows and
 * database rows. Each test seeds rows through the shared SiteFixture, opens a page with a
 * logged-in AdminClient, and posts form fields as name/value pairs. It then reads the result three
 * ways: the JscriptMsg text through Msg, the seeded names visible in the page and their order
 * through Shown, and single database values through Id and Count. Seeded titles, names and phone
 * numbers start with T15 or 135150000, so searches pick out only this class's rows in the shared
 * database. Delete works from the list HTML that is currently loaded, so a list Get or search
 * always comes before it. Several tests add a Manager role that holds only a View right, to show
 * that deletes are refused for it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The content and service-desk pages of src/other: ads, help articles, comments, coupon bundles, driver school,
    /// verification history, feedback, work uniforms, workmates, help coupons, pictures, system messages, notices and splash ads.
    /// </summary>
    [Collection("site")]
    public class ContentTests
    {
        /// <summary>
        /// Shared fixture for the "site" collection. It provides logged-in clients, SQL helpers
        /// (Scalar, Execute) and SiteDir, the site's folder on disk.
        /// </summary>
        private readonly SiteFixture site;

        /// <summary>
        /// xUnit injects the collection fixture, so rows inserted here stay in the database that
        /// other tests in the collection also use.
        /// </summary>
        public ContentTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Logs in a fresh client with the default account and loads the page. The tests then call
        /// Post on the returned client right after a Get of the page they mean to submit.
        /// </summary>
        private AdminClient Open(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/" + page);
            return c;
        }

        /// <summary>The message the page's JscriptMsg shows (linkUrl or alert).</summary>
        private static string Msg(AdminClient c)
        {
            // Captures the first quoted argument of the first linkUrl( or alert( call, up to the
            // next double quote. For linkUrl("修改信息成功！", "notice_list.aspx") it returns 修改信息成功！.
            // When neither call is in the page, the match fails and Groups[1].Value is an empty
            // string.
            return Regex.Match(c.Html, "(?:linkUrl|alert)\\(\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Ticks the list rows whose hidId holds the given ids and posts the delete button.</summary>
        private static void Delete(AdminClient c, params string[] ids)
        {
            // Setting __EVENTTARGET to btnDelete with an empty argument reproduces the postback
            // that the list's delete button raises.
            var fields = new System.Collections.Generic.Dictionary<string, string> { ["__EVENTTARGET"] = "btnDelete", ["__EVENTARGUMENT"] = "" };
            foreach (string id in ids)
            {
                // Finds the repeater row prefix, such as rptList$ctl03, whose hidden hidId holds
                // the id, and ticks that row's chkId box. If the id is not on the loaded page, the
                // key becomes just "$chkId" and no row is ticked. The id therefore has to be
                // visible in the current list.
                fields[Regex.Match(c.Html, "name=\"(rptList\\$ctl\\d+)\\$hidId\" value=\"" + id + "\"").Groups[1].Value + "$chkId"] = "on";
            }
            // The post carries only the ticked boxes and the event fields.
            c.Post(fields);
        }

        /// <summary>Which of the names the page shows, in the page's order.</summary>
        private static string[] Shown(AdminClient c, params string[] names)
        {
            // Keeps only the names found anywhere in the HTML and orders them by where each first
            // appears. If the page shows T15C2 before T15C3 and lacks T15C1, the result is {T15C2,
            // T15C3}. Because matching is by substring, a name that is a prefix of another shown
            // name also counts as shown.
            return names.Where(c.Html.Contains).OrderBy(n => c.Html.IndexOf(n, StringComparison.Ordinal)).ToArray();
        }

        private string Id(string sql, params object[] args)
        {
            // A null query result becomes an empty string through Convert.ToString. Id is also
            // used to read concat(...) results, not only ids.
            return Convert.ToString(site.Scalar(sql, args));
        }

        private long Count(string sql, params object[] args)
        {
            // Used both for count(*) and for reading one numeric column, such as category or
            // status, from a single row.
            return Convert.ToInt64(site.Scalar(sql, args));
        }

        /// <summary>
        /// Inserts a user with a new GUID into the named table and returns that id. The table name
        /// is joined into the SQL, so callers pass only UserShipper, UserBusiness or UserWorker.
        /// The city defaults to T15市, and mobileId stays null unless a push target is needed.
        /// </summary>
        private string User(string table, string name, string tel, string city = "T15市", string mobileId = null)
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into " + table + " (id, name, tel, city, mobileId, createTime) values (@p0, @p1, @p2, @p3, @p4, now())", id, name, tel, city, mobileId);
            return id;
        }

        [Fact]
        public void AdsAreAddedEditedAndDeletedWithTheirTitleUsedOnce()
        {
            // Fields shared by every post in this test. Each post appends txtTitle, and some
            // append pairs that repeat a key already here.
            string[] ad = { "ddladLocation", "1", "ddlordertypes", "2", "txtSort", "5", "txtLink", "https://example.com/a", "hfArea", "深圳市,广州市", "txtPictureId", "", "btnSubmit", "x" };
            var c = Open("ad_edit.aspx");
            c.Post(ad.Concat(new[] { "txtTitle", "T15广告甲" }).ToArray());
            // The first save of a new title succeeds.
            Assert.Equal("操作成功！", Msg(c));
            // The blank edit page is reloaded before each new add.
            c.Get("/admin/other/ad_edit.aspx");
            c.Post(ad.Concat(new[] { "txtTitle", "T15广告甲" }).ToArray());
            // The same title saved a second time is refused with the duplicate message.
            Assert.Equal("说明不能重复！", Msg(c));
            c.Get("/admin/other/ad_edit.aspx");
            // The appended ddladLocation -1 repeats the earlier "1". The assertion expects the
            // later value to be the one the page receives, which triggers the client-selection
            // error.
            c.Post(ad.Concat(new[] { "txtTitle", "T15广告乙", "ddladLocation", "-1" }).ToArray());
            Assert.Equal("请选择客户端！", Msg(c));

            string id = Id("select id from Ad where title='T15广告甲'");
            c.Get("/admin/other/ad_edit.aspx?id=" + id);
            // Opening an existing ad reloads its stored area list into the hidden hfArea field.
            Assert.Equal("深圳市,广州市", c.Value("hfArea"));
            c.Post(ad.Concat(new[] { "txtTitle", "T15广告甲", "txtSort", "9", "ddlordertypes", "3" }).ToArray());
            Assert.Equal("操作成功！", Msg(c));
            // Grouping by sortId and ordertypes with count(*) gives "9/3/1". That shows the edit
            // changed the original row in place and did not add a second row with the same title.
            Assert.Equal("9/3/1", Id("select concat(sortId, '/', ordertypes, '/', count(*)) from Ad where title='T15广告甲' group by sortId, ordertypes"));

            // Baseline count of delete-log rows, so the check below proves the delete wrote
            // exactly one more.
            long logs = Count("select count(*) from ManagerLog where remark='删除广告'");
            c.Get("/admin/other/ad_list.aspx");
            Assert.Contains("T15广告甲", c.Html);
            // The list was just loaded, so the ad's hidId row exists for Delete to tick.
            Delete(c, id);
            Assert.Equal("删除数据成功！", Msg(c));
            Assert.Equal(0, Count("select count(*) from Ad where id=@p0", id));
            Assert.Equal(logs + 1, Count("select count(*) from ManagerLog where remark='删除广告'"));
        }

        [Fact]
        public void ArticlesAreAddedSearchedEditedAndDeleted()
        {
            var c = Open("article_edit.aspx?action=add");
            c.Post("txtTitle", "T15文章甲", "cbShipper", "on", "ddlDictionaryTypeDesc", "1", "txtContent", "<p>甲</p>", "btnSubmit", "x");
            Assert.Equal("添加信息成功！", Msg(c));
            c.Get("/admin/other/article_edit.aspx?action=add");
            c.Post("txtTitle", "T15文章乙", "cbShipper", "on", "cbDriver", "on", "cbWorker", "on", "ddlDictionaryTypeDesc", "5", "txtContent", "乙", "btnSubmit", "x");
            // Count reads the single category value, not a row count.
            Assert.Equal(1, Count("select category from Article where title='T15文章甲'"));
            Assert.Equal(3, Count("select category from Article where title='T15文章乙'"));

            c.Get("/admin/other/article_list.aspx");
            c.Post("txtKey", "T15文章乙", "btnSearch", "x");
            // Searching for the full second title leaves only that article on the page.
            Assert.Equal(new[] { "T15文章乙" }, Shown(c, "T15文章甲", "T15文章乙"));
            Assert.Contains("发票常见问题", c.Html);

            string id = Id("select id from Article where title='T15文章甲'");
            // The look action renders the article without a submit button, so it is read-only.
            c.Get("/admin/other/article_edit.aspx?action=look&id=" + id);
            Assert.DoesNotContain("btnSubmit", c.Html);
            c.Get("/admin/other/article_edit.aspx?action=edit&id=" + id);
            c.Post("txtTitle", "T15文章甲二", "cbDriver", "on", "ddlDictionaryTypeDesc", "3", "txtContent", "新", "btnSubmit", "x");
            Assert.Equal("修改信息成功！", Msg(c));
            Assert.Equal("2/3/新", Id("select concat(category, '/', location, '/', content) from Article where id=@p0", id));

            c.Get("/admin/other/article_list.aspx");
            // The search puts the article on the page before Delete looks for its row.
            c.Post("txtKey", "T15文章", "btnSearch", "x");
            Delete(c, id);
            Assert.Equal(0, Count("select count(*) from Article where id=@p0", id));
        }

        [Fact]
        public void ArticleEditRefusesARepeatedTitleNoClientAndNoContent()
        {
            // Seeds an article with the title the next post reuses.
            site.Execute("insert into Article (id, title, content, category, location, createTime) values (uuid(), 'T15重复标题', 'x', 1, '1', now())");
            var c = Open("article_edit.aspx?action=add");
            // Each refused post stays on the same page, so the next post follows without a reload.
            c.Post("txtTitle", "T15重复标题", "cbDriver", "on", "ddlDictionaryTypeDesc", "1", "txtContent", "x", "btnSubmit", "x");
            Assert.Equal("标题不能重复！", Msg(c));
            // No client box is ticked.
            c.Post("txtTitle", "T15无端", "ddlDictionaryTypeDesc", "1", "txtContent", "x", "btnSubmit", "x");
            Assert.Equal("请选择客户端！", Msg(c));
            // Empty content.
            c.Post("txtTitle", "T15无内容", "cbDriver", "on", "ddlDictionaryTypeDesc", "1", "txtContent", "", "btnSubmit", "x");
            Assert.Equal("请填写内容！", Msg(c));
            // Neither refused post may leave a row behind.
            Assert.Equal(0, Count("select count(*) from Article where title in ('T15无端', 'T15无内容')"));
        }

        [Fact]
        public void WorkerRecruitmentTextListsTheLatestWorkerOrdersByType()
        {
            // Four worker orders, all OrderTypes 3, with grType 3, 3, 2 and 18 and increasing
            // creation days.
            foreach (var (no, type, address, count, day) in new[] { ("T15W1", 3, "T15搬甲", 2, "2035-01-01"), ("T15W2", 3, "T15搬乙", 3, "2035-01-02"), ("T15W3", 2, "T15卸甲", 4, "2035-01-03"), ("T15W4", 18, "T15临甲", 1, "2035-01-04") })
            {
                // areaName 深圳市 is shown as 深圳 in the recruitment text.
                site.Execute("insert into [Order] (id, orderNo, OrderTypes, grType, areaName, startAddress, CanServicesPeopleCount, remark, createTime) values (uuid(), @p0, 3, @p1, '深圳市', @p2, @p3, '备注', @p4)", no, type, address, count, day);
            }
            var c = Open("articleWorker_list.aspx");
            // Orders of the same grType are numbered from 1, newest first. T15搬乙 (2035-01-02)
            // comes before T15搬甲 (2035-01-01). Each line reads number, city, type, address, then
            // needed type, count and remark, and ends with <br>.
            Assert.Contains("1.深圳搬运工T15搬乙，需要搬运工3名，备注<br>2.深圳搬运工T15搬甲，需要搬运工2名，备注<br>", c.Html);
            // The grType 2 and 18 orders each start their own numbering at 1.
            Assert.Contains("1.深圳装卸工T15卸甲，需要装卸工4名，备注", c.Html);
            Assert.Contains("1.深圳临时工T15临甲，需要临时工1名，备注", c.Html);
        }

        [Fact]
        public void CommentsAreSearchedByColumnAndHandled()
        {
            // Three users whose phone numbers are the search keys below.
            string shipper = User("UserShipper", "T15评价货主", "13515000001"), driver = User("UserBusiness", "T15评价司机", "13515000002"), worker = User("UserWorker", "T15评价工人", "13515000003");
            // The worker's id goes into driverId, just like the driver's. C2 has empty content,
            // and C1 is the only comment below five stars.
            foreach (var (no, who, star, text, day) in new[] { ("T15C1", driver, 2, "T15迟到了", "2035-01-03"), ("T15C2", driver, 5, "", "2035-01-02"), ("T15C3", worker, 5, "T15很好", "2035-01-01") })
            {
                site.Execute("insert into Comment (id, orderNo, shipperId, driverId, star, content, pics, enabled, createTime) values (uuid(), @p0, @p1, @p2, @p3, @p4, '', 1, @p5)", no, shipper, who, star, text, day);
            }
            string[] all = { "T15C1", "T15C2", "T15C3" };
            var c = Open("comment_list.aspx");
            // Searching the driverId column by the driver's phone returns C1 and C2, newest first.
            c.Post("ddlColoum", "driverId", "txtKey", "13515000002", "btnSearch", "x");
            Assert.Equal(new[] { "T15C1", "T15C2" }, Shown(c, all));
            // The workerId search finds C3 through the worker id stored in driverId.
            c.Post("ddlColoum", "workerId", "txtKey", "13515000003", "btnSearch", "x");
            Assert.Equal(new[] { "T15C3" }, Shown(c, all));
            // An unknown phone gives an empty list for both the shipper and worker columns.
            c.Post("ddlColoum", "shipperId", "txtKey", "13515000099", "btnSearch", "x");
            Assert.Empty(Shown(c, all));
            c.Post("ddlColoum", "workerId", "txtKey", "13515000099", "btnSearch", "x");
            Assert.Empty(Shown(c, all));
            c.Post("ddlColoum", "contents", "txtKey", "T15迟到", "btnSearch", "x");
            Assert.Equal(new[] { "T15C1" }, Shown(c, all));
            // With ckContent ticked, the shipper's comments are limited to C1 and C3, which have
            // content. C2 has empty content and is left out.
            c.Post("ddlColoum", "shipperId", "txtKey", "13515000001", "ckContent", "on", "btnSearch", "x");
            Assert.Equal(new[] { "T15C1", "T15C3" }, Shown(c, all));
            // This list shows C2 and C3 but not the two-star C1, newest first.
            c.Get("/admin/other/commentFalse_list.aspx");
            Assert.Equal(new[] { "T15C2", "T15C3" }, Shown(c, all));
            // The column search also works on this list and narrows it to the driver's C2.
            c.Post("ddlColoum", "driverId", "txtKey", "13515000002", "btnSearch", "x");
            Assert.Equal(new[] { "T15C2" }, Shown(c, all));

            string id = Id("select id from Comment where orderNo='T15C1'");
            c.Get("/admin/other/comment_edit.aspx?id=" + id);
            Assert.Contains("T15迟到了", c.Html);
            // Handling a comment rewrites its star and content and records a reason.
            c.Post("txtstar", "4", "txtContent", "T15已改", "txtReason", "T15核实", "btnSubmit", "x");
            Assert.Equal("操作成功！", Msg(c));
            // The concat expects the handler name admin and status 0, and the where clause
            // requires dealTime to be set.
            Assert.Equal("4/T15已改/T15核实/admin/0", Id("select concat(star, '/', content, '/', reason, '/', dealUser, '/', status) from Comment where id=@p0 and dealTime is not null", id));
        }

        [Fact]
        public void CouponBundlesHoldTheChosenCouponsAndCouponHoldersAreListed()
        {
            string a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString();
            // Two enabled coupons, a and b, that the bundle page offers for selection.
            site.Execute("insert into Discount (id, [describe], amount, minAmount, totalCount, enabled, createTime) values (@p0, 'T15券甲', 10, 50, 100, 1, now()), (@p1, 'T15券乙', 30, 100, 100, 1, now())", a, b);
            string holder = User("UserShipper", "T15领券人", "13515000011");
            // Gives the holder a copy of coupon a, so discount_look has someone to list.
            site.Execute("insert into UserDiscount (id, userId, discountId, amount, getType, status, city, createTime, timeOutDate) values (uuid(), @p0, @p1, 10, 3, 0, '深圳市', now(), '2030-01-01')", holder, a);

            var c = Open("discountgroup_edit.aspx?action=add");
            Assert.Contains("T15券乙", c.Html);
            // hfCarId, the chosen coupon ids, is empty, so the bundle is refused.
            c.Post("txtDescribe", "T15券包", "hfArea", "深圳市", "txtPictureId", "", "hfCar", "", "hfCarId", "", "btnSubmit", "x");
            Assert.Equal("优惠券没有选择，无法保存！", Msg(c));
            c.Get("/admin/other/discountgroup_edit.aspx?action=add");
            // hfCar holds names and hfCarId holds ids, each with a trailing comma.
            c.Post("txtDescribe", "T15券包", "hfArea", "深圳市", "txtPictureId", "", "hfCar", "T15券甲,T15券乙,", "hfCarId", a + "," + b + ",", "btnSubmit", "x");
            Assert.Equal("操作成功！", Msg(c));
            string group = Id("select id from DiscountGroup where [describe]='T15券包'");
            // One correlation row per chosen coupon.
            Assert.Equal(2, Count("select count(*) from DisountGroupCorrelation where groupId=@p0", group));
            // Both chosen coupons are also marked isGroup=1.
            Assert.Equal(2, Count("select count(*) from Discount where id in (@p0, @p1) and isGroup=1", a, b));

            c.Get("/admin/other/discountgroup_edit.aspx?action=edit&id=" + group);
            // The edit page rebuilds hfCar. Splitting its trailing comma gives an empty element,
            // which sorts first under ordinal order. Sorting keeps the check independent of the
            // page's coupon order.
            Assert.Equal(new[] { "", "T15券乙", "T15券甲" }, c.Value("hfCar").Split(',').OrderBy(x => x, StringComparer.Ordinal));
            c.Post("txtDescribe", "T15券包二", "hfArea", "深圳市,广州市", "txtPictureId", "", "hfCar", "T15券乙,", "hfCarId", b + ",", "btnSubmit", "x");
            // After the edit saves only b, group_concat returns just b's id, so a's link row is
            // gone.
            Assert.Equal(b, Id("select group_concat(discountId) from DisountGroupCorrelation where groupId=@p0", group));
            // The describe text and areas are both replaced by the edit.
            Assert.Equal("T15券包二/深圳市,广州市", Id("select concat([describe], '/', areas) from DiscountGroup where id=@p0", group));

            c.Get("/admin/other/discountgroup_list.aspx");
            Delete(c, group);
            Assert.Equal(0, Count("select count(*) from DiscountGroup where id=@p0", group));

            // The coupon's detail page lists the holder's name and phone number.
            c.Get("/admin/other/discount_look.aspx?id=" + a);
            Assert.Contains("T15领券人", c.Html);
            Assert.Contains("13515000011", c.Html);
        }

        [Fact]
        public void DriverSchoolArticlesAreSavedFilteredAndTheirReadsListed()
        {
            var c = Open("driverschoolsetting_edit.aspx?action=add");
            // ddlType -1 is refused before anything is saved.
            c.Post("txtTitle", "T15学堂甲", "ddlType", "-1", "ddlLocation", "1", "txtSort", "1", "txtPictureId", "", "txtLink", "", "txtContent", "", "btnSubmit", "x");
            Assert.Equal("请选择所属类别！", Msg(c));
            foreach (var (title, type, location) in new[] { ("T15学堂甲", "2", "1"), ("T15学堂乙", "4", "2") })
            {
                c.Get("/admin/other/driverschoolsetting_edit.aspx?action=add");
                c.Post("txtTitle", title, "ddlType", type, "ddlLocation", location, "txtSort", type, "txtPictureId", "", "txtLink", "https://example.com/" + type, "txtContent", "<p>课</p>", "btnSubmit", "x");
                Assert.Equal("保存成功！", Msg(c));
            }
            string id = Id("select id from DriverSchoolSetting where title='T15学堂乙'");
            c.Get("/admin/other/driverschoolsetting_edit.aspx?action=edit&id=" + id);
            // The edit page shows the stored link.
            Assert.Equal("https://example.com/4", c.Value("txtLink"));
            c.Post("txtTitle", "T15学堂乙二", "ddlType", "10", "ddlLocation", "2", "txtSort", "9", "txtPictureId", "", "txtLink", "", "txtContent", "新", "btnSubmit", "x");
            // Expects type 10, sort 9 and one row, with updateTime set by the edit.
            Assert.Equal("10/9/1", Id("select concat(type, '/', sortId, '/', count(*)) from DriverSchoolSetting where id=@p0 and updateTime is not null group by type, sortId", id));
            // A save refused for an empty sort keeps the article
            c.Get("/admin/other/driverschoolsetting_edit.aspx?action=edit&id=" + id);
            // Same edit with txtSort empty.
            c.Post("txtTitle", "T15学堂乙二", "ddlType", "10", "ddlLocation", "2", "txtSort", "", "txtPictureId", "", "txtLink", "", "txtContent", "新", "btnSubmit", "x");
            Assert.Equal(1, Count("select count(*) from DriverSchoolSetting where id=@p0", id));

            // The full new title is used, because T15学堂乙 would also match T15学堂乙二 as a substring.
            string[] all = { "T15学堂甲", "T15学堂乙二" };
            c.Get("/admin/other/driverschoolsetting_list.aspx");
            // With both filters at 0, both articles show, and T15学堂乙二 comes first.
            c.Post("ddlGet", "0", "ddlTypes", "0", "txtKey", "T15学堂", "btnSearch", "x");
            Assert.Equal(new[] { "T15学堂乙二", "T15学堂甲" }, Shown(c, all));
            // ddlGet 1 keeps only the article saved with location 1.
            c.Post("ddlGet", "1", "ddlTypes", "0", "txtKey", "T15学堂", "btnSearch", "x");
            Assert.Equal(new[] { "T15学堂甲" }, Shown(c, all));
            // ddlTypes 10 keeps only the article edited to type 10.
            c.Post("ddlGet", "0", "ddlTypes", "10", "txtKey", "T15学堂", "btnSearch", "x");
            Assert.Equal(new[] { "T15学堂乙二" }, Shown(c, all));

            string driver = User("UserBusiness", "T15学员司机", "13515000021"), worker = User("UserWorker", "T15学员工人", "13515000022");
            // Both reads point at the same article through @p2: the driver on 2024-03-01 and the
            // worker on 2024-03-05.
            site.Execute("insert into DriverSchoolSettingRead (id, userId, schoolSettingId, StudyCount, createTime) values (uuid(), @p0, @p2, 1, '2024-03-01'), (uuid(), @p1, @p2, 2, '2024-03-05')", driver, worker, id);
            string[] readers = { "T15学员司机", "T15学员工人" };
            c.Get("/admin/other/driverschoolsettingread_list.aspx");
            c.Post("ddlGetType", "-1", "txtStar", "", "txtEnd", "", "txtKey", "T15学员", "btnSearch", "x");
            // Newest read first, and each read row shows the article's title.
            Assert.Equal(new[] { "T15学员工人", "T15学员司机" }, Shown(c, readers));
            Assert.Contains("T15学堂乙二", c.Html);
            // A start date of 03-02 drops the 03-01 read.
            c.Post("ddlGetType", "-1", "txtStar", "2024-03-02", "txtEnd", "", "txtKey", "T15学员", "btnSearch", "x");
            Assert.Equal(new[] { "T15学员工人" }, Shown(c, readers));
            // An end date of 03-01 still includes the read made that day.
            c.Post("ddlGetType", "-1", "txtStar", "", "txtEnd", "2024-03-01", "txtKey", "T15学员", "btnSearch", "x");
            Assert.Equal(new[] { "T15学员司机" }, Shown(c, readers));

            // A role that may only view the reads can't delete them
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (1516, 2, 't15reader', sha2(concat('t15-pass', 's16'), 256), 's16', 'T15读者', 0, now())");
            // The role gets only the View action on this list.
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (1516, 'driverschoolsettingread_list', 'View')");
            var reader = site.Client().Login("t15reader", "t15-pass", "T15读者");
            reader.Get("/admin/other/driverschoolsettingread_list.aspx");
            // The list is loaded under the view-only account, so the driver's read row is present
            // to tick.
            Delete(reader, Id("select id from DriverSchoolSettingRead where userId=@p0", driver));
            // Both reads remain after the attempted delete.
            Assert.Equal(2, Count("select count(*) from DriverSchoolSettingRead where schoolSettingId=@p0", id));
        }

        [Fact]
        public void VerificationHistoryIsFilteredByStatusAndDates()
        {
            // Driver a has its own city so the list can be checked for it.
            string a = User("UserBusiness", "T15验证甲", "13515000031", "T15验城"), b = User("UserBusiness", "T15验证乙", "13515000032");
            // One record with status 2 on 04-01 and one with status 3 on 04-05, both at 09:00.
            site.Execute("insert into DriverValidateHistoryRecord (id, driverId, status, statusMsg, insertTime) values (uuid(), @p0, 2, '', '2031-04-01 09:00'), (uuid(), @p1, 3, '', '2031-04-05 09:00')", a, b);
            string[] all = { "T15验证甲", "T15验证乙" };
            var c = Open("drivervalidaterecord_list.aspx");
            // ddIsBlock -1 with only a start date lists both, newest first.
            c.Post("ddIsBlock", "-1", "txtStar", "2031-04-01", "txtEnd", "", "btnSearch", "x");
            Assert.Equal(new[] { "T15验证乙", "T15验证甲" }, Shown(c, all));
            Assert.Contains("T15验城", c.Html);
            // Status 3 keeps only driver b, and the page shows that status's label.
            c.Post("ddIsBlock", "3", "txtStar", "2031-04-01", "txtEnd", "", "btnSearch", "x");
            Assert.Equal(new[] { "T15验证乙" }, Shown(c, all));
            Assert.Contains("验证不通过", c.Html);
            // Start and end on the same day include the 09:00 record, so the end date covers the
            // whole day.
            c.Post("ddIsBlock", "-1", "txtStar", "2031-04-01", "txtEnd", "2031-04-01", "btnSearch", "x");
            Assert.Equal(new[] { "T15验证甲" }, Shown(c, all));
        }

        [Fact]
        public void FeedbackIsSearchedAndAProcessedStepMessagesTheUser()
        {
            string shipper = User("UserShipper", "T15反馈货主", "13515000041"), driver = User("UserBusiness", "T15反馈司机", "13515000042");
            string f1 = Guid.NewGuid().ToString(), f2 = Guid.NewGuid().ToString();
            // Shipper feedback f1 with status 0 on 05-01, and driver feedback f2 with status 1 on
            // 05-03.
            site.Execute("insert into Feedback (id, userId, userType, userName, userTel, content, status, createTime) values (@p0, @p1, 1, 'T15反馈货主', '13515000041', 'T15司机迟到', 0, '2031-05-01'), (@p2, @p3, 2, 'T15反馈司机', '13515000042', 'T15提现慢', 1, '2031-05-03')", f1, shipper, f2, driver);
            string[] all = { "T15反馈货主", "T15反馈司机" };
            var c = Open("feedback_list.aspx");
            // Neutral filter fields. Each search appends its own column and key, and where a key
            // repeats, the appended pair is the one meant to apply.
            string[] none = { "ddlDeal", "-1", "ddlType", "-1", "txtStar", "", "txtEnd", "", "btnSearch", "x" };
            c.Post(none.Concat(new[] { "ddlcoloum", "userName", "txtKey", "T15反馈" }).ToArray());
            // Name search finds both, newest first.
            Assert.Equal(new[] { "T15反馈司机", "T15反馈货主" }, Shown(c, all));
            // A driver's feedback links to that driver's edit page.
            Assert.Contains("../user/driver_edit.aspx?id=" + driver, c.Html);
            c.Post(none.Concat(new[] { "ddlcoloum", "userTel", "txtKey", "13515000041" }).ToArray());
            Assert.Equal(new[] { "T15反馈货主" }, Shown(c, all));
            // Content keyword plus ddlDeal 1 keeps f2.
            c.Post(none.Concat(new[] { "ddlcoloum", "content", "txtKey", "T15提现", "ddlDeal", "1" }).ToArray());
            Assert.Equal(new[] { "T15反馈司机" }, Shown(c, all));
            // userType 1 and a single-day range keep f1.
            c.Post(none.Concat(new[] { "ddlcoloum", "userName", "txtKey", "T15反馈", "ddlType", "1", "txtStar", "2031-05-01", "txtEnd", "2031-05-01" }).ToArray());
            Assert.Equal(new[] { "T15反馈货主" }, Shown(c, all));

            c.Get("/admin/other/feedback_edit.aspx?id=" + f1);
            // A step that keeps status 0 is still recorded, and its message shows when the page is
            // reloaded.
            c.Post("rbStatus", "0", "txtStatusMsg", "T15已联系", "btnSubmit", "x");
            Assert.Equal(0, Count("select status from Feedback where id=@p0", f1));
            c.Get("/admin/other/feedback_edit.aspx?id=" + f1);
            Assert.Contains("T15已联系", c.Html);
            c.Post("rbStatus", "1", "txtStatusMsg", "T15已补偿", "btnSubmit", "x");
            Assert.Equal(1, Count("select status from Feedback where id=@p0", f1));
            // Both steps are stored as process rows for admin. Ordered by updateTime, they read
            // "0,1".
            Assert.Equal("0,1", Id("select group_concat(status order by updateTime, status) from FeedBackProcessDetail where feedbackId=@p0 and managerId='admin'", f1));
            // Each step also sends the shipper one message with that step's text.
            Assert.Equal(2, Count("select count(*) from Message where userId=@p0 and getType=1 and userType=1 and content in ('T15已联系', 'T15已补偿')", shipper));
            // action=show renders the feedback without a submit button.
            c.Get("/admin/other/feedback_edit.aspx?id=" + f1 + "&action=show");
            Assert.DoesNotContain("btnSubmit", c.Html);
        }

        /// <summary>
        /// Inserts a uniform application with fixed address T15路, size XL, OrderNo "1" and an empty
        /// Remark. BusinessId is a new GUID unless an applicant id is given. Returns the record id.
        /// </summary>
        private string Uniform(string name, string tel, int type, int count, string day, string business = null)
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into GongfuRecord (id, BusinessId, UserType, ReceiveName, ReceiveTel, DetailAddr, DressSize, count, OrderNo, Remark, CreateTime) values (@p0, @p1, @p2, @p3, @p4, 'T15路', 'XL', @p5, '1', '', @p6)",
                id, business ?? Guid.NewGuid().ToString(), type, name, tel, count, day);
            return id;
        }

        [Fact]
        public void UniformApplicationsAreFilteredTotalledExportedAndHandled()
        {
            string a = Uniform("T15工服甲", "13515000051", 3, 2, "2031-03-02"), b = Uniform("T15工服乙", "13515000052", 2, 1, "2031-03-06");
            string[] all = { "T15工服甲", "T15工服乙" };
            var c = Open("gongfu_list.aspx");
            // The range 03-01 to 03-06 includes b, created on 03-06, so the end day is inclusive.
            c.Post("ddlGetType", "-1", "txtStar", "2031-03-01", "txtEnd", "2031-03-06", "txtKey", "", "btnSearch", "x");
            Assert.Equal(new[] { "T15工服乙", "T15工服甲" }, Shown(c, all));
            // The total element sums the count column: 2 + 1 = 3.
            Assert.Equal("3", c.Text("total"));
            // Type 3 keeps only a, whose count makes the total 2.
            c.Post("ddlGetType", "3", "txtStar", "2031-03-01", "txtEnd", "", "txtKey", "", "btnSearch", "x");
            Assert.Equal(new[] { "T15工服甲" }, Shown(c, all));
            Assert.Equal("2", c.Text("total"));
            c.Post("ddlGetType", "-1", "txtStar", "", "txtEnd", "", "txtKey", "13515000052", "btnSearch", "x");
            Assert.Equal(new[] { "T15工服乙" }, Shown(c, all));
            // An application made before 2021-11-03 shows the area of the applicant's address.
            string applicant = Guid.NewGuid().ToString();
            // The address row is keyed by the applicant passed as BusinessId below, with userType
            // 3.
            site.Execute("insert into ReceiveAddress (id, userId, userType, Areaname, createTime) values (uuid(), @p0, 3, 'T15区', now())", applicant);
            Uniform("T15工服丙", "13515000053", 3, 1, "2021-10-01", applicant);
            c.Post("ddlGetType", "-1", "txtStar", "", "txtEnd", "", "txtKey", "13515000053", "btnSearch", "x");
            Assert.Contains("T15区T15路", c.Html);

            // The export uses the same filter fields. For 03-01 to 03-03 the response holds only
            // a's phone number.
            c.Post("ddlGetType", "-1", "txtStar", "2031-03-01", "txtEnd", "2031-03-03", "txtKey", "", "btnExport", "x");
            Assert.Contains("13515000051", c.Html);
            Assert.DoesNotContain("13515000052", c.Html);

            // Handling through the ajax handler sets OrderNo to 2 and writes a remark starting
            // with the handler's name.
            c.Get("/admin/ajax/admin_ajax.ashx?action=dealgongfu&id=" + a + "&user=admin");
            Assert.Contains("操作成功", c.Html);
            Assert.StartsWith("2/admin于", Id("select concat(OrderNo, '/', Remark) from GongfuRecord where id=@p0", a));
            // Handling the same record again returns the failure text.
            c.Get("/admin/ajax/admin_ajax.ashx?action=dealgongfu&id=" + a + "&user=admin");
            Assert.Contains("操作失败", c.Html);

            // A role that may only view the list cannot delete from it.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (1517, 2, 't15viewer', sha2(concat('t15-pass', 's17'), 256), 's17', 'T15查看员', 0, now())");
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (1517, 'gongfu_list', 'View')");
            var viewer = site.Client().Login("t15viewer", "t15-pass", "T15查看员");
            viewer.Get("/admin/other/gongfu_list.aspx");
            // The search puts b on the viewer's page so Delete can tick it.
            viewer.Post("ddlGetType", "-1", "txtStar", "2031-03-01", "txtEnd", "2031-03-06", "txtKey", "", "btnSearch", "x");
            Delete(viewer, b);
            Assert.Contains("您没有管理该页面的权限", viewer.Html);
            Assert.Equal(1, Count("select count(*) from GongfuRecord where id=@p0", b));

            // Delete removes the ticked application itself.
            c = Open("gongfu_list.aspx");
            c.Post("ddlGetType", "-1", "txtStar", "2031-03-01", "txtEnd", "2031-03-06", "txtKey", "", "btnSearch", "x");
            Delete(c, b);
            Assert.Equal(0, Count("select count(*) from GongfuRecord where id=@p0", b));
            Assert.Equal(1, Count("select count(*) from GongfuRecord where id=@p0", a));
        }

        [Fact]
        public void WorkmateApplicationsAreFilteredByDatesKeywordAndRegion()
        {
            string a = User("UserWorker", "T15工友甲", "13515000061"), b = User("UserWorker", "T15工友乙", "13515000062");
            // Makes b the only VIP worker.
            site.Execute("update UserWorker set isVIPUser=1 where id=@p0", b);
            // a applies to b in 广州市 on 06-01, and b applies to a in 深圳市 on 06-05, with different
            // statuses.
            site.Execute("insert into FriendApply (id, userId, friendId, province, city, village, status, createTime) values (uuid(), @p0, @p1, '广东省', '广州市', '', 0, '2031-06-01'), (uuid(), @p1, @p0, '广东省', '深圳市', '', 1, '2031-06-05')", a, b);
            var c = Open("gongyou_list.aspx");
            c.Post("hfProvince", "", "hfCity", "", "hfVillage", "", "txtStar", "", "txtEnd", "", "txtKey", "T15工友", "btnSearch", "x");
            // Summary line: two applications, two distinct workers, one VIP worker.
            Assert.Contains("申请数：2 工人数：2 会员工人数：1", c.Html);
            // With the province and city codes posted, the count drops to one and the remaining
            // row shows 深圳市.
            c.Post("hfProvince", "119", "hfCity", "119002", "hfVillage", "", "txtStar", "", "txtEnd", "", "txtKey", "T15工友", "btnSearch", "x");
            Assert.Contains("申请数：1 ", c.Html);
            Assert.Contains("<td>深圳市</td>", c.Html);
            // An end date of 06-01 keeps only the 06-01 application.
            c.Post("hfProvince", "", "hfCity", "", "hfVillage", "", "txtStar", "", "txtEnd", "2031-06-01", "txtKey", "T15工友", "btnSearch", "x");
            Assert.Contains("申请数：1 ", c.Html);
            Assert.Contains("<td>广州市</td>", c.Html);
        }

        [Fact]
        public void HelpCouponLogIsFilteredAndItsExportGivesUniformApplications()
        {
            string a = User("UserShipper", "T15助力甲", "13515000071"), b = User("UserShipper", "T15助力乙", "13515000072");
            // Two rows with swapped user and helper: getType 2 on 07-01 and getType 1 on 07-05.
            site.Execute("insert into HelpDiscountLog (id, userId, helpUserId, discountId, amount, getType, createTime) values (uuid(), @p0, @p1, uuid(), 10, 2, '2031-07-01'), (uuid(), @p1, @p0, uuid(), 30, 1, '2031-07-05')", a, b);
            // A uniform application dated 07-02, for the export check below.
            Uniform("T15助力工服", "13515000073", 3, 1, "2031-07-02");
            var c = Open("helplog_list.aspx");
            c.Post("ddlGetType", "2", "txtStar", "", "txtEnd", "", "txtKey", "T15助力", "btnSearch", "x");
            // getType 2 shows 甲 then 乙 in adjacent cells. DoesNotMatch on the reverse order proves
            // the 07-05 row is absent.
            Assert.Matches("T15助力甲</td>\\s*<td>T15助力乙", c.Html);
            Assert.DoesNotMatch("T15助力乙</td>\\s*<td>T15助力甲", c.Html);
            // A start date of 07-02 keeps only the 07-05 row, with 乙 before 甲.
            c.Post("ddlGetType", "-1", "txtStar", "2031-07-02", "txtEnd", "", "txtKey", "T15助力", "btnSearch", "x");
            Assert.Matches("T15助力乙</td>\\s*<td>T15助力甲", c.Html);
            Assert.DoesNotMatch("T15助力甲</td>\\s*<td>T15助力乙", c.Html);
            // Export from this page with 07-02 to 07-03 returns the uniform application made on
            // 07-02.
            c.Post("ddlGetType", "-1", "txtStar", "2031-07-02", "txtEnd", "2031-07-03", "txtKey", "", "btnExport", "x");
            Assert.Contains("13515000073", c.Html);
        }

        [Fact]
        public void PictureViewerPagedPictureListAndEmptyPagesShow()
        {
            string id = Guid.NewGuid().ToString();
            // Two pictures. The one the viewer opens is newer by a day.
            site.Execute("insert into Picture (id, path, createTime) values (@p0, 'img/t15.jpg', '2035-01-02'), (uuid(), 'img/t15b.jpg', '2035-01-01')", id);
            // imgurl carries the picture id, and the title is URL-escaped because it is not ASCII.
            var c = Open("displayImg.aspx?imgurl=" + id + "&title=" + Uri.EscapeDataString("T15车贴"));
            // The image source is the stored path under /oss/renvenix/ followed by an Expires
            // query.
            Assert.Contains("<img src='/oss/renvenix/img/t15.jpg?Expires=", c.Html);
            Assert.Contains("T15车贴", c.Text("title"));
            // Copies the site's def.jpg to the path the viewer reads, creating the folder if
            // needed and overwriting any earlier copy, so rotating has a real file to load.
            File.Copy(Path.Combine(site.SiteDir, "upload", "def.jpg"), Path.Combine(Directory.CreateDirectory(Path.Combine(site.SiteDir, "oss", "renvenix", "img")).FullName, "t15.jpg"), true);
            // An image button posts its click coordinates as .x and .y fields.
            c.Post("btnRotate.x", "1", "btnRotate.y", "1");
            // After rotating, the page embeds the image inline as base64 JPEG.
            Assert.Contains("<img src='data:image/jpeg;base64,", c.Html);
            c.Get("/admin/other/picture_list.aspx");
            // Raises the page-number box's postback with page 1. The newer picture shows there and
            // the older one does not.
            c.Post("__EVENTTARGET", "txtPageNum", "__EVENTARGUMENT", "", "txtPageNum", "1");
            Assert.Equal(new[] { "img/t15.jpg" }, Shown(c, "img/t15.jpg", "img/t15b.jpg"));
            c.Get("/admin/other/picture_list.aspx?page=2");
            Assert.Equal(new[] { "img/t15b.jpg" }, Shown(c, "img/t15.jpg", "img/t15b.jpg"));
            // These pages are only checked to render their post form.
            foreach (string page in new[] { "wxmsg.aspx", "youmeng_list.aspx", "gongfu_add.aspx", "gongfu_edit.aspx", "gongfu_manage.aspx" })
            {
                c.Get("/admin/other/" + page);
                Assert.Contains("<form method=\"post\"", c.Html);
            }
        }

        [Fact]
        public void SystemMessagesArePushedNowOrScheduledAndListed()
        {
            // Three users share one city and have distinct mobileIds, which appear in the push
            // log.
            User("UserShipper", "T15消息货主", "13515000081", "T15消息市", "t15-ship");
            string driver = User("UserBusiness", "T15消息司机", "13515000082", "T15消息市", "t15-drv");
            // carType 7 matches the hfCarId posted for the driver-only message.
            site.Execute("update UserBusiness set carType=7 where id=@p0", driver);
            User("UserWorker", "T15消息工人", "13515000083", "T15消息市", "t15-wk");
            // Shared fields: app channel on, area T15消息市, immediate send. Each post appends its
            // title and receivers.
            string[] msg = { "txtContent", "T15内容", "rblBaseInfoType", "-1", "cbApp", "on", "rblTop", "0", "tblink", "", "hfArea", "T15消息市", "hfCarId", "", "hfCar", "", "rblSendType", "0", "txtStar", "", "btnSubmit", "x" };
            var c = Open("message_edit.aspx");
            // No receiver box is ticked.
            c.Post(msg.Concat(new[] { "txtTitle", "T15无接收" }).ToArray());
            Assert.Equal("请选择接收方！", Msg(c));
            // The appended empty hfArea replaces the area, so the page asks for one.
            c.Post(msg.Concat(new[] { "txtTitle", "T15无区域", "cbSendC", "on", "hfArea", "" }).ToArray());
            Assert.Equal("请选择面向区域！", Msg(c));
            // Drivers only, limited by hfCarId 7.
            c.Post(msg.Concat(new[] { "txtTitle", "T15司机消息", "cbSendB", "on", "hfCarId", "7" }).ToArray());
            Assert.Equal("发送信息成功！", Msg(c));
            c.Get("/admin/other/message_edit.aspx");
            c.Post(msg.Concat(new[] { "txtTitle", "T15全员消息", "cbSendB", "on", "cbSendC", "on", "cbSendW", "on" }).ToArray());
            c.Get("/admin/other/message_edit.aspx");
            c.Post(msg.Concat(new[] { "txtTitle", "T15定时消息", "cbSendW", "on", "rblSendType", "1", "txtStar", "2031-01-01 08:00" }).ToArray());
            Assert.Equal("发送信息成功！", Msg(c));

            // The expected stored row for the driver message: getType 2, sendType 1, carcodes 7
            // and the content.
            Assert.Equal("2/1/7/T15内容", Id("select concat(getType, '/', sendType, '/', carcodes, '/', content) from Message where title='T15司机消息' and messageType=1"));
            Assert.Equal(3, Count("select getType from Message where title='T15全员消息'"));
            // The scheduled message is kept in TimingMessage with its send time, getType 4 and
            // status 0.
            Assert.Equal("T15定时消息/4/T15消息市/0", Id("select concat(content, '/', getType, '/', areaName, '/', status) from TimingMessage where sendTime='2031-01-01 08:00'"));
            // a message sent by SMS only is kept too
            c.Get("/admin/other/message_edit.aspx");
            // Replacing cbApp with cbMsg sends by SMS only.
            c.Post(msg.Select(x => x == "cbApp" ? "cbMsg" : x).Concat(new[] { "txtTitle", "T15短信消息", "cbSendC", "on" }).ToArray());
            Assert.Equal("发送信息成功！", Msg(c));
            Assert.Equal(1, Count("select count(*) from Message where title='T15短信消息'"));
            // Reads the push outbox. Each line is tab-separated, and fields 1, 2 and 5 are
            // compared.
            var pushes = File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "jpush-outbox.txt")).Where(l => l.Contains("T15")).Select(l => l.Split('\t')).ToList();
            // Exactly four pushes: one to t15-drv for the driver message, and three for the
            // broadcast, with types 2, 1 and 3, each to all three mobileIds. The scheduled and
            // SMS-only messages add none.
            Assert.Equal(new[] { "2 t15-drv T15司机消息", "2 t15-ship,t15-wk,t15-drv T15全员消息", "1 t15-ship,t15-wk,t15-drv T15全员消息", "3 t15-ship,t15-wk,t15-drv T15全员消息" },
                pushes.Select(p => p[1] + " " + p[2] + " " + p[5]));

            c.Get("/admin/other/message_list.aspx");
            // ddlGet 3 with ddlSend 1 keeps only the broadcast.
            c.Post("ddlGet", "3", "ddlSend", "1", "btnSearch", "x");
            Assert.Equal(new[] { "T15全员消息" }, Shown(c, "T15司机消息", "T15全员消息"));
            Delete(c, Id("select id from Message where title='T15全员消息'"));
            Assert.Equal(0, Count("select count(*) from Message where title='T15全员消息'"));
        }

        [Fact]
        public void NoticesAreAddedSearchedEditedAndDeleted()
        {
            var c = Open("notice_edit.aspx?action=add");
            // ddlUsertype 0 is refused as no client.
            c.Post("txtTitle", "T15公告甲", "ddlDictionaryTypeDesc", "1", "ddlUsertype", "0", "txtContent", "甲", "btnSubmit", "x");
            Assert.Equal("请选择客户端！", Msg(c));
            // A valid client with empty content is refused next.
            c.Post("txtTitle", "T15公告甲", "ddlDictionaryTypeDesc", "1", "ddlUsertype", "2", "txtContent", "", "btnSubmit", "x");
            Assert.Equal("请填写内容！", Msg(c));
            c.Post("txtTitle", "T15公告甲", "ddlDictionaryTypeDesc", "3", "ddlUsertype", "3", "txtContent", "甲", "btnSubmit", "x");
            Assert.Equal("添加信息成功！", Msg(c));
            string id = Id("select id from Noticetbl where title='T15公告甲'");

            c.Get("/admin/other/notice_list.aspx");
            c.Post("txtKey", "T15公告", "btnSearch", "x");
            Assert.Contains("英雄榜", c.Html);
            c.Get("/admin/other/notice_edit.aspx?action=look&id=" + id);
            Assert.DoesNotContain("btnSubmit", c.Html);
            c.Get("/admin/other/notice_edit.aspx?action=edit&id=" + id);
            c.Post("txtTitle", "T15公告甲二", "ddlDictionaryTypeDesc", "2", "ddlUsertype", "2", "txtContent", "新", "btnSubmit", "x");
            // The success call also names notice_list.aspx as the page to go to.
            Assert.Contains("linkUrl(\"修改信息成功！\", \"notice_list.aspx\")", c.Html);
            // The content is saved in the intro column, and the type and user type come from the
            // two drop-downs.
            Assert.Equal("T15公告甲二/2/2/新", Id("select concat(title, '/', type, '/', userType, '/', intro) from Noticetbl where id=@p0", id));

            c.Get("/admin/other/notice_list.aspx");
            c.Post("txtKey", "T15公告", "btnSearch", "x");
            Delete(c, id);
            Assert.Equal(0, Count("select count(*) from Noticetbl where id=@p0", id));
        }

        [Fact]
        public void SplashAdsAreSavedWithTheirTitleUsedOnce()
        {
            // Shared splash-ad fields: ddlAdlink 2 with a link and empty content, shown for 5
            // seconds.
            string[] ad = { "adType", "0", "ddladLocation", "1", "hfArea", "深圳市", "txtPictureId", "", "txtStar", "2031-01-20", "txtEnd", "2031-02-20", "txtSecond", "5", "txtAdCal", "", "ddlAdlink", "2", "txtLink", "https://example.com/h5", "txtContent", "", "btnSubmit", "x" };
            var c = Open("openscreenad_edit.aspx?action=add");
            c.Post(ad.Concat(new[] { "txtTitle", "T15开屏" }).ToArray());
            Assert.Equal("操作成功！", Msg(c));
            c.Get("/admin/other/openscreenad_edit.aspx?action=add");
            c.Post(ad.Concat(new[] { "txtTitle", "T15开屏" }).ToArray());
            Assert.Equal("说明不能重复！", Msg(c));
            // With ddlAdlink 2, txtLink is stored as the content and type is 2.
            Assert.Equal("2/https://example.com/h5/5", Id("select concat(type, '/', content, '/', second) from AdSettings where title='T15开屏'"));

            string id = Id("select id from AdSettings where title='T15开屏'");
            c.Get("/admin/other/openscreenad_edit.aspx?action=edit&id=" + id);
            // Switching ddlAdlink to 1 stores txtContent instead of the link.
            c.Post(ad.Concat(new[] { "txtTitle", "T15开屏二", "ddlAdlink", "1", "txtContent", "<p>会员日</p>", "hfArea", "深圳市,广州市" }).ToArray());
            // updateTime is required, so this also checks that the edit stamped it.
            Assert.Equal("1/<p>会员日</p>/深圳市,广州市", Id("select concat(type, '/', content, '/', areas) from AdSettings where id=@p0 and updateTime is not null", id));
            c.Get("/admin/other/openscreenad_list.aspx");
            Assert.Contains("T15开屏二", c.Html);
        }

        [Fact]
        public void UserCouponsAreFilteredAndExported()
        {
            string a = User("UserShipper", "T15券主甲", "13515000091"), b = User("UserShipper", "T15券主乙", "13515000092"), coupon = Guid.NewGuid().ToString();
            site.Execute("insert into Discount (id, [describe], amount, minAmount, enabled, createTime) values (@p0, 'T15用户券', 10, 50, 1, now())", coupon);
            // a: getType 9, status 0, created 02-01, expiring 2040. b: getType 1, status 1,
            // created 02-05, expiring 2020.
            site.Execute("insert into UserDiscount (id, userId, discountId, amount, getType, status, city, createTime, timeOutDate) values (uuid(), @p0, @p2, 10, 9, 0, '深圳市', '2031-02-01', '2040-01-01'), (uuid(), @p1, @p2, 10, 1, 1, '深圳市', '2031-02-05', '2020-03-01')", a, b, coupon);
            string[] all = { "T15券主甲", "T15券主乙" };
            // ddlCategory is set to this coupon, so only these two rows are listed.
            string[] none = { "ddlStatus", "-1", "ddlGet", "-1", "ddlCategory", coupon, "txtKey", "", "txtStar", "", "txtEnd", "", "btnSearch", "x" };
            var c = Open("userdiscount_list.aspx");
            c.Post(none);
            // Newest first.
            Assert.Equal(new[] { "T15券主乙", "T15券主甲" }, Shown(c, all));
            // Status filter 10 is expected to keep only 乙.
            c.Post(none.Concat(new[] { "ddlStatus", "10" }).ToArray());
            Assert.Equal(new[] { "T15券主乙" }, Shown(c, all));
            c.Post(none.Concat(new[] { "ddlGet", "9" }).ToArray());
            Assert.Equal(new[] { "T15券主甲" }, Shown(c, all));
            c.Post(none.Concat(new[] { "txtKey", "13515000092" }).ToArray());
            Assert.Equal(new[] { "T15券主乙" }, Shown(c, all));
            c.Post(none.Concat(new[] { "txtStar", "2031-02-01", "txtEnd", "2031-02-01" }).ToArray());
            Assert.Equal(new[] { "T15券主甲" }, Shown(c, all));
            // i < 12 keeps the first six pairs and drops btnSearch, so btnExport is the only
            // button posted.
            c.Post(none.Where((v, i) => i < 12).Concat(new[] { "txtStar", "2031-02-01", "txtEnd", "2031-02-01", "btnExport", "x" }).ToArray());
            Assert.Contains("13515000091", c.Html);
            Assert.DoesNotContain("13515000092", c.Html);
        }

        [Fact]
        public void HelpLogAsksForTheUniformRight()
        {
            // A clerk whose role holds only the View right on gongfu_list.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (1515, 2, 't15clerk', sha2(concat('t15-pass', 's15'), 256), 's15', 'T15职员', 0, now())");
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (1515, 'gongfu_list', 'View')");
            string log = Guid.NewGuid().ToString();
            // A log row dated far ahead so it sorts to the top of the list.
            site.Execute("insert into HelpDiscountLog (id, userId, helpUserId, discountId, amount, getType, createTime) values (@p0, uuid(), uuid(), uuid(), 10, 2, '2040-01-01')", log);
            var c = site.Client().Login("t15clerk", "t15-pass", "T15职员");
            c.Get("/admin/other/helplog_list.aspx");
            // The help log opens for the clerk through the uniform list's View right.
            Assert.Contains("助力领券记录", c.Html);
            // viewing does not let the clerk delete
            Delete(c, log);
            Assert.Contains("您没有管理该页面的权限", c.Html);
            // The row is still present after the refused delete.
            Assert.Equal(1, Count("select count(*) from HelpDiscountLog where id=@p0", log));
            // The clerk has no right for the message list, so that page is denied.
            c.Get("/admin/other/message_list.aspx");
            Assert.Contains("您没有管理该页面的权限", c.Html);
        }
    }
}
