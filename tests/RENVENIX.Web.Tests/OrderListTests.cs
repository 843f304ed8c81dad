/*
 * Checks the admin order lists against five orders seeded once for the class: four for phone P and
 * one for Q, each with different status, terminal, cancel, channel and area values so each filter
 * picks a known subset. Rows are read back as order numbers in page order, newest first. Managers
 * tied to an area, a channel or a complaint role are inserted to check what their logins see.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The order lists: trip/order_list.aspx, order/order_list.aspx with its user controls, order/OrderHandler.ashx.</summary>
    [Collection("site")]
    public class OrderListTests
    {
        /// <summary>
        /// Two shipper phones: P owns orders T4-1 to T4-4, Q owns T4-5.
        /// </summary>
        private const string P = "13900000401", Q = "13900000402";
        /// <summary>
        /// xUnit creates a new instance for each test, so this static flag keeps the seeding to the
        /// first instance.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public OrderListTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            // These dictionary rows supply the names 四测车, 四测工种 and 四测取消 that the lists show.
            site.Execute("insert into CarTypeDictionary (id, code, name, status) values (uuid(), 40, '四测车', 1)");
            site.Execute("insert into WorkerTypeDictionary (id, code, name, status) values (uuid(), 41, '四测工种', 1)");
            site.Execute("insert into OrderDictionary (id, type, value) values (uuid(), 1, '四测取消')");
            site.Execute("insert into City (id, name, pid, level) values (940001, '五测市', 940, 2)");
            // Arguments are number, phone, order type, status, amount, paid flag and creation
            // date, then column and value pairs.
            Order("T4-1", P, 1, 11100, 200m, 1, "2024-05-01", "TerminalType", 2, "FollowUser", "跟单甲", "reviewStatus", 1, "finishTime", "2024-05-01 12:00");
            Order("T4-2", P, 2, 20000, 150.5m, 0, "2024-05-02", "TerminalType", 4, "LockStatus", 1, "survivalState", 1);
            Order("T4-3", P, 3, 30700, 80m, 1, "2024-05-04", "grType", 41, "channel", "i4chan", "finishTime", "2024-05-05 12:00");
            Order("T4-4", P, 1, 10100, 120m, 0, "2024-05-06", "cancelStatus", 1, "businessId", "d4", "cancelRemarks", "四测取消");
            Order("T4-5", Q, 1, 10000, 90m, 0, "2024-05-07", "areaName", "五测市");
        }

        private void Order(string no, string tel, int types, int status, decimal amount, int paid, string created, params object[] more)
        {
            // bookTime is set equal to createTime, and every order starts in area 四测市.
            site.Execute("insert into [Order] (id, orderNo, shipperTel, OrderTypes, status, totalAmount, isPay, createTime, bookTime, areaName, yhId) " +
                "values (uuid(), @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p6, '四测市', uuid())", no, tel, types, status, amount, paid, created);
            for (int i = 0; i < more.Length; i += 2)
            {
                // Each pair updates one bracketed column; the column name is pasted into the SQL,
                // and only the value is bound.
                site.Execute("update [Order] set [" + more[i] + "]=@p1 where orderNo=@p0", no, more[i + 1]);
            }
        }

        private static string Rows(AdminClient c)
        {
            // Order numbers from the rows' edit links, in page order and comma-joined; "" when the
            // page has none.
            return string.Join(",", Regex.Matches(c.Html, "order_edit\\.aspx\\?no=([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// Logs in, as admin by default, and opens the trip order list, with an optional query
        /// string.
        /// </summary>
        private AdminClient List(string user = "admin", string password = "admin888", string realName = "系统管理员", string query = "")
        {
            var c = site.Client().Login(user, password, realName);
            c.Get("/admin/trip/order_list.aspx" + query);
            return c;
        }

        private void Manager(string user, int role, string realName, string areaname, string channel)
        {
            // Stores sha2 of "pass" plus salt "s", so these managers log in with "pass".
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname, channel) " +
                "values (@p0, 2, @p1, sha2(concat('pass', 's'), 256), 's', @p2, 0, now(), @p3, @p4)", role, user, realName, areaname, channel);
        }

        [Fact]
        public void SearchByPhoneListsTheOrdersAndTheirTotals()
        {
            var c = List();
            c.Post("txtKey", P, "btnSearch", "x");
            // P's four orders, newest first; Q's order is left out.
            Assert.Equal("T4-4,T4-3,T4-2,T4-1", Rows(c));
            Assert.Equal("4", c.Text("ordercount"));
            // 200 + 150.5 + 80 + 120 = 550.50; only T4-1 and T4-3 are paid, giving 200 + 80 =
            // 280.00.
            Assert.Equal("550.50", c.Text("totalAmount"));
            Assert.Equal("280.00", c.Text("totalPayAmount"));
            Assert.Contains("货主取消", c.Html);
            Assert.Contains("四测工种", c.Html);
        }

        [Theory]
        [InlineData("ddlStatus", "11100", "T4-1")]
        [InlineData("ddlTerminalType", "4", "T4-2")]
        [InlineData("ddlCancelStatus", "1", "T4-4")]
        [InlineData("ddlCancelRemork", "四测取消", "T4-4")]
        [InlineData("ddlFollowUser", "跟单甲", "T4-1")]
        [InlineData("ddlReview", "1", "T4-1")]
        [InlineData("ddlTousu", "1", "T4-2")]
        [InlineData("ddlSurvivalState", "1", "T4-2")]
        [InlineData("ddlDistinct", "1", "T4-4")]
        [InlineData("txtStar", "2024-05-04", "T4-4,T4-3")]
        [InlineData("dllOrderWay", "3", "T4-3,T4-1")]
        public void FiltersNarrowTheList(string field, string value, string rows)
        {
            var c = List();
            // txtEnd is set only for the order-way case; the other filters run with no end date.
            c.Post("txtKey", P, field, value, "txtEnd", field == "dllOrderWay" ? "2024-05-05" : "", "btnSearch", "x");
            Assert.Equal(rows, Rows(c));
        }

        [Fact]
        public void OrderTypeAndPagesKeepTheSearch()
        {
            var c = List();
            c.Post("txtKey", P, "btnSearch", "x");
            // The query string changes the order type while the earlier search by P still applies,
            // leaving T4-3.
            c.Get("/admin/trip/order_list.aspx?ordertypes=3");
            Assert.Equal("T4-3", Rows(c));
            Assert.Contains(">四测工种</option>", c.Html);
            c.Get("/admin/trip/order_list.aspx?ordertypes=0&pageSize=3");
            Assert.Equal("T4-4,T4-3,T4-2", Rows(c));
            // The page-2 link carries the order type so the next page keeps it.
            Assert.Contains("href=\"order_list.aspx?page=2&ordertypes=0\"", c.Html);
            c.Get("/admin/trip/order_list.aspx?page=2&ordertypes=0");
            Assert.Equal("T4-1", Rows(c));
        }

        [Fact]
        public void ManagersSeeOnlyTheirAreaOrChannel()
        {
            Manager("i4area", 94, "四测区域经理", "五测市", "");
            Manager("i4chan", 95, "四测渠道经理", "", "i4chan");
            var area = List("i4area", "pass", "四测区域经理");
            // The area manager sees only the order in 五测市, and the shipper phone is masked.
            Assert.Equal("T4-5", Rows(area));
            Assert.Contains("<td>139***402</td>", area.Html);
            // The channel manager sees only the order whose channel matches.
            Assert.Equal("T4-3", Rows(List("i4chan", "pass", "四测渠道经理")));
        }

        [Fact]
        public void CityFilterAppliesWhenChecked()
        {
            var c = List();
            // City 940001 is 五测市, T4-5's area name.
            c.Post("txtKey", Q, "isCheckArea", "on", "hfCity", "940001", "btnSearch", "x");
            Assert.Equal("T4-5", Rows(c));
            c.Post("txtKey", P, "isCheckArea", "on", "hfCity", "940001", "btnSearch", "x");
            // P's orders are all in 四测市, so the city filter leaves none.
            Assert.Equal("", Rows(c));
        }

        [Fact]
        public void ExportIsHiddenAndComplaintRoleLosesTheStatusFilter()
        {
            var c = List();
            // The export button is not rendered, and posting it anyway is rejected as an invalid
            // postback.
            Assert.DoesNotContain("btnExport", c.Html);
            c.Post("btnExport", "x");
            Assert.Contains("Invalid postback", c.Html);
            Manager("i4kf", 96, "四测投诉客服", "", "");
            // Role 96 gets the 投诉客服 action on order_list, which hides the status filter.
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (96, 'order_list', '投诉客服')");
            var kf = List("i4kf", "pass", "四测投诉客服");
            Assert.Contains("id=\"orders\"", kf.Html);
            Assert.DoesNotContain("ddlStatus", kf.Html);
        }

        [Fact]
        public void OldOrderListShowsItsControls()
        {
            var c = site.Client().Login();
            c.Get("/admin/order/order_list.aspx");
            Assert.Contains(">四测车</option>", c.Html);
            Assert.Contains(">四测取消</option>", c.Html);
            Assert.Contains("id=\"Order_Status_ddlStatus\"", c.Html);
            Assert.DoesNotContain("btnExport", c.Html);
        }

        [Fact]
        public void OrderHandlerAnswers()
        {
            Assert.Equal("Hello World", site.Client().Get("/admin/order/OrderHandler.ashx"));
        }
    }
}
