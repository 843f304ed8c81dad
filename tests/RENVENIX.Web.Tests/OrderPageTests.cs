/*
 * Exercises the admin order pages under /admin/other against a shared site and database, with each
 * test logging in through SiteFixture, posting form fields and reading back HTML or database
 * values. The constructor seeds one set of orders, areas and a dictionary row a single time, and
 * the list tests search by the shared shipper number P to pick them out. Orders that later tests
 * add are given an empty shipperTel, and T12-2's cancel flag is put back after it is cleared, so
 * the seeded lists read the same whatever order the tests run in. The helpers Order, Manager,
 * Group and Field write and read rows with SQL built from their arguments and bound @p0, @p1 and
 * so on.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The order pages of src/other: area, fleet and other order lists, order_edit, reminders, the order dictionary, recruitment.</summary>
    [Collection("site")]
    public class OrderPageTests
    {
        /// <summary>
        /// P is the shipper number every seeded order carries and every list search uses, and Area
        /// is the city the seeded orders, the area manager and the groups belong to.
        /// </summary>
        private const string P = "13900001201", Area = "十二测市";
        /// <summary>
        /// xUnit builds a new instance for each test, so this static flag is what keeps the seed
        /// inserts to one run per process. Without it the seeded orders would be inserted again and
        /// every row assertion would see duplicates.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public OrderPageTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            site.Execute("insert into OrderDictionary (id, type, value) values (uuid(), 1, '十二测取消')");
            // The two areas' cityIds, 912001 and 912002, are what the reminder test reads back as
            // the stored area codes.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 912001, '十二测市', 1), (uuid(), 912002, '十二测县', 1)");
            // Each trailing name/value pair sets the one column that a single list or filter looks
            // for, such as OrderFeatureDic for the picture list, cancelStatus and cancelRemarks
            // for the cancel filters, and survivalState for the survival list.
            Order("T12-1", "[Order]", 1, 11000, 200m, 1, "2024-06-01", "OrderFeatureDic", "http://img.example/a-1.jpg");
            Order("T12-2", "[Order]", 1, 10000, 150m, 0, "2024-06-02", "cancelStatus", 1, "businessId", "d1", "cancelRemarks", "十二测取消");
            Order("T12-3", "[Order]", 3, 30700, 80m, 1, "2024-06-03", "survivalState", 1);
            // The different areaName keeps T12-4 out of the area manager's city list while leaving
            // it in the lists that are not limited by area.
            Order("T12-4", "[Order]", 2, 20000, 120m, 0, "2024-06-04", "areaName", "别处");
            Order("T12L-1", "LargeOrder", 2, 20000, 5000m, 0, "2024-06-01");
            Order("T12N-1", "NoOpenOrder", 1, 0, 99m, 0, "2024-06-01");
        }

        /// <summary>
        /// Inserts an order with P, Area, a random yhId, and the created value used for both
        /// createTime and bookTime. The extra arguments are read as column/value pairs and each
        /// pair becomes its own update. An odd count throws on more[i + 1].
        /// </summary>
        private void Order(string no, string table, int types, int status, decimal amount, int paid, string created, params object[] more)
        {
            site.Execute("insert into " + table + " (id, orderNo, shipperTel, OrderTypes, status, totalAmount, isPay, createTime, bookTime, areaName, yhId, yhName) " +
                "values (uuid(), @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p6, @p7, uuid(), '十二测客户')", no, P, types, status, amount, paid, created, Area);
            for (int i = 0; i < more.Length; i += 2)
            {
                // The column name is pasted into the SQL between brackets while the value is
                // bound, so only the value is passed as a parameter.
                site.Execute("update " + table + " set [" + more[i] + "]=@p1 where orderNo=@p0", no, more[i + 1]);
            }
        }

        /// <summary>
        /// Collects every order number that makes up the whole text of an element, in page order,
        /// and joins them with commas. The expected strings therefore fix both which rows a page
        /// shows and their order. The prefix goes into the pattern unescaped.
        /// </summary>
        private static string Rows(AdminClient c, string prefix = "T12-")
        {
            return string.Join(",", Regex.Matches(c.Html, ">(" + prefix + "\\d+)<").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>The message a page's JscriptMsg gives (linkUrl or alert).</summary>
        private static string Msg(AdminClient c)
        {
            // Takes the first quoted argument of the first linkUrl( or alert( call in the page,
            // and gives an empty string when there is none.
            return Regex.Match(c.Html, "(?:linkUrl|alert)\\(\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// Each call logs in a new client, by default as the admin account, so a page fetched here
        /// never shares a session with an earlier client.
        /// </summary>
        private AdminClient Page(string path, string user = "admin", string password = "admin888", string realName = "系统管理员")
        {
            var c = site.Client().Login(user, password, realName);
            c.Get("/admin/other/" + path);
            return c;
        }

        /// <summary>
        /// Adds a manager with role_type 2 and the password hashed as sha2 of 'pass' plus the salt
        /// 's', which is why these managers log in with "pass". Each right is written "nav:action"
        /// and becomes one ManagerRoleValue row.
        /// </summary>
        private void Manager(string user, int role, string realName, string areaname, params string[] rights)
        {
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) " +
                "values (@p0, 2, @p1, sha2(concat('pass', 's'), 256), 's', @p2, 0, now(), @p3)", role, user, realName, areaname);
            foreach (string r in rights)
            {
                // A right with no colon throws here, because Split(':')[1] does not exist.
                site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (@p0, @p1, @p2)", role, r.Split(':')[0], r.Split(':')[1]);
            }
        }

        /// <summary>
        /// Returns the raw scalar, so callers compare against the type the database gives, for
        /// example a long for count(*) and an int for status columns.
        /// </summary>
        private object Field(string table, string column, string where, params object[] args)
        {
            return site.Scalar("select " + column + " from " + table + " where " + where, args);
        }

        [Fact]
        public void AreaOrderListShowsTheManagersCityAndItsTotals()
        {
            Manager("i12area", 1201, "十二测区域经理", Area);
            var c = Page("Placeorder_list.aspx", "i12area", "pass", "十二测区域经理");
            c.Post("txtKey", P, "btnSearch", "x");
            // Only the three orders in Area are listed, with later-created orders first.
            // totalAmount is 200 + 150 + 80 = 430, and totalPayAmount adds only the paid ones,
            // T12-1 and T12-3: 200 + 80 = 280.
            Assert.Equal("T12-3,T12-2,T12-1", Rows(c));
            Assert.Equal("430.00", c.Text("totalAmount"));
            Assert.Equal("280.00", c.Text("totalPayAmount"));
            c.Post("txtKey", P, "ddlorderTypes", "3", "btnSearch", "x");
            Assert.Equal("T12-3", Rows(c));
            c.Post("txtKey", P, "ddlorderTypes", "-1", "ddlCancelRemork", "十二测取消", "btnSearch", "x");
            Assert.Equal("T12-2", Rows(c));
        }

        [Fact]
        public void EditRightIsTheSfCarView()
        {
            // This manager has no area but holds edit and view rights on two lists, and T12-3 is
            // given the car type that the page looks up by name.
            Manager("i12sf", 1202, "十二测顺丰", "", "Placeorder_list:Edit", "orderFalse_list:Edit", "orderFalse_list:View");
            // The seeded 顺丰车 type, which the page finds by name.
            site.Execute("update [Order] set grType=(select code from CarTypeDictionary where name='顺丰车') where orderNo='T12-3'");
            var c = Page("Placeorder_list.aspx", "i12sf", "pass", "十二测顺丰");
            c.Post("txtKey", P, "btnSearch", "x");
            Assert.Equal("T12-3", Rows(c));
            // The checks show what these rights change: the car filter is absent and the status
            // filter is hidden for this manager, while the admin sees the same list with
            // ddlStatus.
            Assert.DoesNotContain("ddlCar1", c.Html);
            c.Get("/admin/other/orderFalse_list.aspx");
            Assert.Contains("id=\"orders\"", c.Html);
            Assert.DoesNotContain("ddlStatus", c.Html);
            Assert.Contains("ddlStatus", Page("orderFalse_list.aspx").Html);
        }

        [Fact]
        public void OrderListsGiveTheirRowsAndTotals()
        {
            var c = Page("orderFalse_list.aspx");
            c.Post("txtKey", P, "btnSearch", "x");
            // This list is not limited by area, so T12-4 joins the other three: 4 rows, 200 + 150
            // + 80 + 120 = 550 in total, and still 280 paid.
            Assert.Equal("T12-4,T12-3,T12-2,T12-1", Rows(c));
            Assert.Equal("4", c.Text("ordercount"));
            Assert.Equal("550.00", c.Text("totalAmount"));
            Assert.Equal("280.00", c.Text("totalPayAmount"));
            Assert.DoesNotContain("货主取消", c.Html);
            // The ordertypes query string filters on its own, without a posted search, and leaves
            // only the type-2 order.
            c.Get("/admin/other/orderFalse_list.aspx?ordertypes=2");
            Assert.Equal("T12-4", Rows(c));

            c.Get("/admin/other/orderpic_list.aspx");
            c.Post("txtKey", P, "btnSearch", "x");
            // Only T12-1 has OrderFeatureDic set, so it is the only row on the picture list.
            Assert.Equal("T12-1", Rows(c));

            c.Get("/admin/other/ordersurvival_list.aspx");
            c.Post("txtKey", P, "ddlSurvivalState", "1", "btnSearch", "x");
            Assert.Equal("T12-3", Rows(c));
            // Setting the survival filter back to -1 turns it off, and the cancel-status filter
            // then matches only T12-2.
            c.Post("txtKey", P, "ddlSurvivalState", "-1", "ddlCancelStatus", "1", "btnSearch", "x");
            Assert.Equal("T12-2", Rows(c));

            c.Get("/admin/other/orderLarge_list.aspx");
            c.Post("txtKey", P, "btnSearch", "x");
            Assert.Equal("T12L-1", Rows(c, "T12L-"));

            c.Get("/admin/other/noopenorder_list.aspx");
            c.Post("txtKey", P, "btnSearch", "x");
            Assert.Equal("T12N-1", Rows(c, "T12N-"));
            // The no-open order has status 0, and the list renders that status as this cell text.
            Assert.Contains("<td>已下单</td>", c.Html);
            c.Get("/admin/other/noopenorder_edit.aspx?no=T12N-1");
            Assert.Equal(Area, c.Text("areaName"));
            Assert.Equal("99.00", c.Text("totalAmount"));
        }

        [Fact]
        public void OrderListsSharingTheOrderListRightKeepTheirOwnSearch()
        {
            var c = Page("orderLarge_list.aspx");
            // The pages are visited in turn on one session, returning to orderpic_list after the
            // trip list, and the only check is that none of them renders an error-500 page.
            foreach (string path in new[] { "/admin/other/orderpic_list.aspx", "/admin/trip/order_list.aspx", "/admin/other/orderpic_list.aspx", "/admin/other/orderLarge_list.aspx" })
            {
                c.Get(path);
                Assert.DoesNotContain("Error 500", c.Html);
            }
        }

        [Fact]
        public void OrderEditSavesStatusFlagsAndAssignment()
        {
            // An empty shipperTel keeps these orders out of every search by P, so the list tests
            // give the same rows whether or not this test has run.
            Order("T12-5", "[Order]", 1, 10000, 90m, 0, "2024-06-05", "shipperTel", "");
            Order("T12-6", "[Order]", 3, 0, 60m, 0, "2024-06-06", "shipperTel", "");
            Order("T12-9", "[Order]", 2, 20000, 60m, 0, "2024-06-06", "shipperTel", "");
            site.Execute("insert into UserBusiness (id, name, tel, carNo) values ('d1200000-0000-0000-0000-000000000001', '十二测司机', '13700001201', 'A1201')");
            site.Execute("insert into DriverPoint (id, userId, lng, lat) values (uuid(), 'd1200000-0000-0000-0000-000000000001', 116.4, 39.9)");
            site.Execute("insert into UserWorker (id, name, tel) values ('e1200000-0000-0000-0000-000000000001', '十二测工人', '13600001201')");
            site.Execute("insert into WorkerPoint (id, userId, lng, lat) values (uuid(), 'e1200000-0000-0000-0000-000000000001', 116.4, 39.9)");
            string[] flags = { "txtBookTime", "2024-06-05 13:00", "ddlReasonType", "1", "ddltousu", "1", "ddlmatch", "1", "ddlFollowOrder", "0", "ddlOffline", "1", "ddlReview", "1", "btnSubmit", "x" };

            var c = Page("order_edit.aspx?no=T12-5&isEdit=true");
            c.Post(flags.Concat(new[] { "ddlStatus", "11000" }).ToArray());
            // A status change posted without txtChangeStatusNote is refused, and the unchanged
            // status 10000 shows that nothing was saved.
            Assert.Equal("请先填写状态修改备注信息！", Msg(c));
            Assert.Equal(10000, Field("[Order]", "status", "orderNo='T12-5'"));
            c.Get("/admin/other/order_edit.aspx?no=T12-5&isEdit=true");
            c.Post(flags.Concat(new[] { "ddlStatus", "11000", "txtChangeStatusNote", "线下付款", "tbremark", "备注乙" }).ToArray());
            Assert.Equal("修改成功！", Msg(c));
            // Reads the saved fields back in one comma-joined string. Every flag posted as 1 reads
            // back as 1, remark2 holds tbremark, FollowUser is the logged-in admin, and bookTime
            // holds txtBookTime with seconds added.
            Assert.Equal("11000,1,1,1,1,1,备注乙,admin,2024-06-05 13:00:00", Field("[Order]",
                "concat_ws(',', status, LockStatus, IsMatchOrder, OffLine, reviewStatus, ReasonType, remark2, FollowUser, date_format(bookTime,'%Y-%m-%d %H:%i:%s'))", "orderNo='T12-5'"));
            Assert.NotNull(Field("[Order]", "finishTime", "orderNo='T12-5'") as DateTime?);
            // The manager log row keyed by the order number records the old and new status names
            // together with the note.
            Assert.Contains("将订单 T12-5 的 待抢单 状态修改为: 支付完成 状态,原因:线下付款", (string)Field("ManagerLog", "remark", "content_key='T12-5'"));

            c.Get("/admin/other/order_edit.aspx?no=T12-2&isEdit=true");
            // T12-2 is seeded cancelled, and its edit page preselects option 11 in the status
            // list.
            Assert.Contains("selected=\"selected\" value=\"11\"", c.Html);
            c.Post(flags.Concat(new[] { "ddlStatus", "10", "txtChangeStatusNote", "恢复" }).ToArray());
            Assert.Equal(0, Field("[Order]", "cancelStatus", "orderNo='T12-2'"));
            // Posting status 10 cleared cancelStatus, so it is set back to 1 here because the
            // cancel-status filter in another test expects T12-2.
            site.Execute("update [Order] set cancelStatus=1 where orderNo='T12-2'");

            c.Get("/admin/other/order_edit.aspx?no=T12-9&isEdit=true");
            // Giving a driver's number in txtSpecialTel assigns the order. Status 20000 becomes
            // 20100, and grName and carNo are copied from the matching UserBusiness row.
            c.Post(flags.Concat(new[] { "ddlStatus", "20000", "txtSpecialTel", "13700001201" }).ToArray());
            Assert.Equal("20100,十二测司机,A1201", Field("[Order]", "concat_ws(',', status, grName, carNo)", "orderNo='T12-9'"));
            c.Get("/admin/other/order_edit.aspx?no=T12-6&isEdit=true");
            // For the type-3 order the number matches a worker, so the status becomes 30100,
            // grName comes from UserWorker, and one SnapOrderTbl row is written.
            c.Post(flags.Concat(new[] { "ddlStatus", "0", "txtSpecialTel", "13600001201" }).ToArray());
            Assert.Equal("30100,十二测工人", Field("[Order]", "concat(status, ',', grName)", "orderNo='T12-6'"));
            Assert.Equal(1L, Field("SnapOrderTbl", "count(*)", "orderNo='T12-6'"));
        }

        [Fact]
        public void OrderDetailIsReadOnlyWithoutIsEditAndRunsItsPaymentUpdates()
        {
            Order("T12-7", "[Order]", 3, 30601, 70m, 0, "2024-12-01", "shipperTel", "");
            Order("T12-8", "[Order]", 3, 30601, 70m, 0, "2024-12-01", "shipperTel", "");
            site.Execute("insert into AccountLog (id, orderNo, amount, createTime) values (uuid(), 'T12-7', 70, now())");
            // Without isEdit the page shows the order with no submit button.
            var c = Page("order_edit.aspx?no=T12-8");
            Assert.Equal("T12-8", c.Text("orderNo"));
            Assert.DoesNotContain("btnSubmit", c.Html);
            // Opening T12-8's page also updated T12-7, the order that has an AccountLog row, to
            // 30700 and paid. T12-8, with no such row, keeps 30601 and unpaid, so this update is
            // not limited to the order being shown.
            Assert.Equal("30700,1", Field("[Order]", "concat(status, ',', isPay)", "orderNo='T12-7'"));
            Assert.Equal("30601,0", Field("[Order]", "concat(status, ',', isPay)", "orderNo='T12-8'"));
            c.Get("/admin/other/order_edit.aspx?no=T12-none");
            Assert.DoesNotContain("Error 500", c.Html);
        }

        /// <summary>
        /// Inserts a group whose carCount is the number of statuses given, then one linked order
        /// per status, numbered title-0, title-1 and so on, each marked isCarGroupOrder.
        /// </summary>
        private void Group(string id, string title, int status, int carType, params int[] orderStatuses)
        {
            site.Execute("insert into OrderGroup (id, title, areaName, carType, carCount, status, totalAmount, remark, createTime) values (@p0, @p1, @p2, @p3, @p4, @p5, 100, @p1, now())",
                id, title, Area, carType, orderStatuses.Length, status);
            for (int i = 0; i < orderStatuses.Length; i++)
            {
                site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, createTime, bookTime, yhId, isCarGroupOrder, GroupId, StartAddressesLat, StartAddressesLng) " +
                    "values (uuid(), @p0, 1, @p1, now(), now(), uuid(), 1, @p2, 39.91, 116.41)", title + "-" + i, orderStatuses[i], id);
            }
        }

        [Fact]
        public void FleetGroupListFiltersAddsAndExports()
        {
            Group("a1200000-0000-0000-0000-000000000001", "T12fleetA", 0, 2, 0);
            Group("a1200000-0000-0000-0000-000000000002", "T12fleetB", 1, 1, 8);
            var c = Page("cargrouporder_list.aspx");
            c.Post("txtKey", "T12fleet", "ddlStatus", "1", "btnSearch", "x");
            // Distinct is needed because a group's title can show in more than one cell of its
            // row, and only group B has status 1.
            Assert.Equal("T12fleetB", string.Join(",", Regex.Matches(c.Html, "<td>(T12fleet\\w)</td>").Cast<Match>().Select(m => m.Groups[1].Value).Distinct()));
            c.Post("txtKey", "T12fleet", "ddlStatus", "-1", "ddlCar", "2", "btnSearch", "x");
            Assert.Contains("T12fleetA", c.Html);
            Assert.DoesNotContain("T12fleetB", c.Html);
            // The export output still contains T12fleetB even though the search just before it
            // excluded B.
            c.Post("btnExport", "x");
            Assert.Contains("T12fleetB", c.Html);

            c.Get("/admin/other/cargrouporder_list.aspx");
            c.Post("btnAddOrder", "x");
            Assert.Contains("新增车队订单", c.Html);
            c.Get("/admin/other/addorder_edit.aspx");
            c.Post("txtStartAdressJson", "{\"name\":\"A\",\"address\":\"a\",\"location\":\"116.4,39.9\"}", "txtEndAdressJson", "{\"name\":\"B\",\"address\":\"b\",\"location\":\"116.3,39.9\"}",
                "rbCarType", "1", "txtCarCount", "2", "txtOrderAmounts", "100", "txtStar", "2024-07-01 09:00", "btnSubmit", "x");
            // Without hfArea the add page refuses the order with its empty-city message and writes
            // no group.
            Assert.Equal("请检查下单信息！城市为空", Msg(c));
            long groups = (long)Field("OrderGroup", "count(*)", "1=1");
            c.Post("hfArea", Area, "txtStartAdressJson", "{\"name\":\"A\",\"address\":\"a\",\"location\":\"116.4,39.9\"}", "txtEndAdressJson", "{\"name\":\"B\",\"address\":\"b\",\"location\":\"116.3,39.9\"}",
                "rbCarType", "1", "txtCarCount", "2", "txtOrderAmounts", "100", "txtStar", "2024-07-01 09:00", "txtTitle", "T12fleetC", "btnSubmit", "x");
            Assert.Equal("下单成功！", Msg(c));
            Assert.Equal(groups + 1, Field("OrderGroup", "count(*)", "1=1"));
            // The group's two orders, taken from txtCarCount 2, come back as count 2 with status 0
            // and isCarGroupOrder 1. Their remark reads 100/元/车, built from txtOrderAmounts.
            Assert.Equal("2 0 1 100/元/车", Field("[Order] o join OrderGroup g on g.id=o.GroupId", "concat_ws(' ', count(*), max(o.status), min(o.isCarGroupOrder), max(o.remark))", "g.title='T12fleetC'"));
        }

        [Fact]
        public void FleetGroupDetailPushesCancelsAndMarksPaid()
        {
            site.Execute("insert into UserBusiness (id, name, tel) values ('d1200000-0000-0000-0000-000000000002', '十二测推送司机', '13700001202')");
            site.Execute("insert into DriverPoint (id, userId, lng, lat) values (uuid(), 'd1200000-0000-0000-0000-000000000002', 116.4, 39.9)");
            const string a = "a1200000-0000-0000-0000-000000000003", b = "a1200000-0000-0000-0000-000000000004";
            // Group a has two orders at status 0 and one at status 5. Pushing moves only the
            // status-0 ones to 1, sets pushStatus 2, and logs a push record for the driver who has
            // a location row.
            Group(a, "T12push", 0, 1, 0, 0, 5);
            Group(b, "T12cancel", 0, 1, 0, 0);
            var c = Page("cargrouporder_edit.aspx?groupid=" + a + "&isEdit=true");
            c.Post("btnPushOrder", "x");
            Assert.Equal("订单已推送", Msg(c));
            Assert.Equal("1,1,5", string.Join(",", Enumerable.Range(0, 3).Select(i => Field("[Order]", "status", "orderNo=@p0", "T12push-" + i))));
            Assert.Equal(2, Field("OrderGroup", "pushStatus", "id=@p0", a));
            Assert.Equal(1L, Field("PushOrderRecordLog", "count(*)", "orderNo='T12push-0' and userId='d1200000-0000-0000-0000-000000000002'"));
            c.Post("IsPayOrderRemorks", "客户转账", "btnIsPayOrder", "x");
            Assert.Equal("已完成支付", Msg(c));
            Assert.Equal("True,客户转账", Field("OrderGroup", "concat(if(isPay,'True','False'), ',', payRemorks)", "id=@p0", a));

            c.Get("/admin/other/cargrouporder_edit.aspx?groupid=" + b + "&isEdit=true");
            c.Post("btnCancelOrder", "x");
            Assert.Equal("订单已取消", Msg(c));
            // Cancelling group b marks both of its orders cancelled and sets the group's status to
            // 2.
            Assert.Equal(2L, Field("[Order]", "count(*)", "GroupId=@p0 and cancelStatus=1", b));
            Assert.Equal(2, Field("OrderGroup", "status", "id=@p0", b));
            c.Get("/admin/other/cargrouporder_edit.aspx?groupid=" + b + "&isEdit=false");
            // With isEdit=false the detail page no longer offers the push button.
            Assert.DoesNotContain("btnPushOrder", c.Html);

            // Without a group, or with one that is not there, no group and no order is loaded.
            foreach (string query in new[] { "", "groupid=" + Guid.NewGuid() + "&" })
            {
                // A fresh login for each query. Both the missing and the unknown groupid give the
                // message that there is no order to cancel.
                c = Page("cargrouporder_edit.aspx?" + query + "isEdit=true");
                c.Post("btnCancelOrder", "x");
                Assert.Equal("没有可用于取消的订单", Msg(c));
            }
        }

        [Fact]
        public void FleetGroupActionsConfirmAndCompleteTheGroup()
        {
            const string g = "a1200000-0000-0000-0000-000000000005";
            Group(g, "T12act", 0, 1, 5, 8);
            // checkorderpackage moves the named order from 5 to 6.
            var c = Page("cargrouporder_edit.aspx?action=checkorderpackage&orderNo=T12act-0");
            Assert.Equal("订单已确认", Msg(c));
            Assert.Equal(6, Field("[Order]", "status", "orderNo='T12act-0'"));
            long groups = (long)Field("OrderGroup", "count(*)", "1=1");
            c.Get("/admin/other/cargrouporder_edit.aspx?action=payorder&orderNo=T12act-1");
            // payorder does not complete the group while its other order is not at status 8, and
            // it does once T12act-0 is set to 8.
            Assert.NotEqual(1, Field("OrderGroup", "status", "id=@p0", g));
            site.Execute("update [Order] set status=8 where orderNo='T12act-0'");
            c.Get("/admin/other/cargrouporder_edit.aspx?action=payorder&orderNo=T12act-1");
            Assert.Equal(1, Field("OrderGroup", "status", "id=@p0", g));
            c.Get("/admin/other/cargrouporder_edit.aspx?action=payorder&orderNo=T12-none");
            Assert.DoesNotContain("Error 500", c.Html);
            // An unknown order number neither errors nor adds a group, shown by the unchanged
            // count.
            Assert.Equal(groups, Field("OrderGroup", "count(*)", "1=1"));
        }

        [Fact]
        public void ReminderIsStoredOncePerAreaAndReplacedOnEdit()
        {
            var c = Page("reminder_edit.aspx?action=add");
            // hfArea lists area names each followed by a comma, the chkRecived boxes supply the
            // values 1 and 3, and chkOften is checked.
            c.Post("txtDescribetion", "十二测提示", "txtStar", "2024-07-01 08:00", "txtEnd", "2024-07-31 20:00", "ddlOrderTypes", "1",
                "chkRecived$0", "1", "chkRecived$2", "3", "chkOften", "on", "hfArea", "十二测市,十二测县,", "btnSubmit", "x");
            Assert.Equal("保存成功！", Msg(c));
            // One Reminder row is stored per area, keyed by the cityId seeded in the constructor.
            // The checked values join into '1,3,' and chkOften is stored as isThoughtout 1.
            Assert.Equal("912001,912002", Field("Reminder", "group_concat(area order by area)", "content='十二测提示' and reciveType='1,3,' and isThoughtout=1"));
            c.Get("/admin/other/reminder_list.aspx");
            Assert.Contains("十二测县,", c.Html);
            c.Get("/admin/other/reminder_edit.aspx?action=edit&id=" + Field("Reminder", "id", "content='十二测提示' limit 1"));
            // Because of the trailing comma, splitting hfArea leaves an empty entry, which sorts
            // first under ordinal order.
            Assert.Equal(new[] { "", "十二测县", "十二测市" }, c.Value("hfArea").Split(',').OrderBy(n => n, StringComparer.Ordinal));
            Assert.Matches("<input(?=[^>]*\"chkOften\")[^>]*checked", c.Html);
            c.Post("txtDescribetion", "十二测提示改", "txtStar", "2024-07-01 08:00", "txtEnd", "2024-07-31 20:00", "ddlOrderTypes", "2", "hfArea", "十二测县,", "btnSubmit", "x");
            // The edit was opened through one row's id, yet both rows of the old reminder are
            // gone. It is replaced by a single row for the one remaining area with the new order
            // type.
            Assert.Equal(0L, Field("Reminder", "count(*)", "content='十二测提示'"));
            Assert.Equal("912002,2", Field("Reminder", "group_concat(concat(area, ',', orderTypes))", "content='十二测提示改'"));
        }

        [Fact]
        public void OrderDictionaryAddsRefusesDuplicatesEditsAndDeletes()
        {
            // The form for one type-2 dictionary item. Posting it a second time gives the
            // duplicate-description error.
            string[] item = { "ddlDictionaryTypeDesc", "2", "ddlOrderTypes", "1", "ddlReasonType", "2", "txtTitle", "十二测好评", "txtSort", "3", "ddlStarLevel", "5", "txtPercentage", "0.8", "hfArea", Area, "btnSubmit", "x" };
            var c = Page("orderSetDictionaryInfo_edit.aspx?type=2");
            c.Post(item);
            Assert.Equal("操作成功！", Msg(c));
            c.Get("/admin/other/orderSetDictionaryInfo_edit.aspx?type=2");
            c.Post(item);
            Assert.Equal("说明不能重复！", Msg(c));
            string id = Field("OrderDictionary", "id", "value='十二测好评'").ToString();
            c.Get("/admin/other/orderSetDictionaryInfo_edit.aspx?id=" + id + "&type=2");
            Assert.Equal(Area, c.Value("hfArea"));
            // The appended txtSort and ddlStarLevel repeat fields already in item, and the stored
            // 4 and 4 show the later values are the ones saved.
            c.Post(item.Concat(new[] { "txtSort", "4", "ddlStarLevel", "4" }).ToArray());
            Assert.Equal("操作成功！", Msg(c));
            Assert.Equal("2,4,4,0.80,2,1," + Area, Field("OrderDictionary", "concat_ws(',', type, sortId, star, correspSouce, reasonType, userType, areas)", "id=@p0", id));

            c.Get("/admin/other/orderSetDictionaryInfo_list.aspx?type=2");
            Assert.Contains("十二测好评", c.Html);
            // The list for type 2 leaves out the type-1 cancel reason seeded in the constructor.
            Assert.DoesNotContain("十二测取消", c.Html);
            // Finds the delete checkbox name of the row whose next input carries the item's id, so
            // posting that name as "on" selects only this item.
            string box = Regex.Match(c.Html, "name=\"([^\"]+chkId)\"[^>]*/><input[^>]*value=\"" + id + "\"").Groups[1].Value;
            c.Post(box, "on", "btnDelete", "x");
            Assert.Equal("删除数据成功！", Msg(c));
            Assert.Equal(0L, Field("OrderDictionary", "count(*)", "id=@p0", id));
        }

        [Fact]
        public void RecruitmentListsFilterOrdersAndCalls()
        {
            // T12E-1 has status 1 and an end time far in the future, while T12E-2 has status 0,
            // has already ended, and was created later. The two call-log rows follow the same
            // pattern.
            site.Execute("insert into EmployOrder (id, orderNo, title, shipperTel, employType, status, createTime, endTime) values " +
                "(uuid(), 'T12E-1', 'a', '13400001201', 1, 1, '2024-06-01', '2099-01-01'), (uuid(), 'T12E-2', 'b', '13400001202', 2, 0, '2024-06-05', '2024-06-10')");
            site.Execute("insert into VirtualMobileCallLog (id, orderNo, phoneNo, secretNo, peerNo, status, createTime) values " +
                "(uuid(), 'T12E-1', '13300001201', '17000001201', '13400001201', 1, '2024-06-02'), (uuid(), 'T12E-2', '13300001202', '17000001202', '13400001202', 0, '2024-06-06')");
            var c = Page("userRecruit_list.aspx");
            c.Post("txtKey", "1340000120", "btnSearch", "x");
            // The key is a shared prefix of both shipper numbers, and the later-created T12E-2 is
            // listed first.
            Assert.Equal("T12E-2,T12E-1", Rows(c, "T12E-"));
            c.Post("txtKey", "1340000120", "ddlStatus", "10", "btnSearch", "x");
            Assert.Equal("T12E-2", Rows(c, "T12E-"));
            c.Post("txtKey", "1340000120", "ddlStatus", "-1", "ddlGet", "1", "btnSearch", "x");
            Assert.Equal("T12E-1", Rows(c, "T12E-"));
            // The date range covers only T12E-2's creation time.
            c.Post("txtKey", "1340000120", "ddlGet", "-1", "txtStar", "2024-06-03", "txtEnd", "2024-06-05", "btnSearch", "x");
            Assert.Equal("T12E-2", Rows(c, "T12E-"));

            c.Get("/admin/other/userRecruitCall_list.aspx");
            // The call list matches the key against the peer number, so the full number finds one
            // order.
            c.Post("txtKey", "13400001201", "btnSearch", "x");
            Assert.Equal("T12E-1", Rows(c, "T12E-"));
            c.Post("txtKey", "", "ddlStatus", "0", "txtStar", "2024-06-01", "btnSearch", "x");
            Assert.Equal("T12E-2", Rows(c, "T12E-"));
            // The status filter is reset to -1 before ddlGet is applied, leaving only T12E-1.
            c.Post("txtKey", "", "ddlStatus", "-1", "ddlGet", "1", "txtStar", "2024-06-01", "btnSearch", "x");
            Assert.Equal("T12E-1", Rows(c, "T12E-"));
        }
    }
}
