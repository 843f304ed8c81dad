/*
 * Checks the admin order-list search and the export buttons on the user and finance lists. Each
 * test seeds rows, logs in a new client and drives the page's form by posting control names with
 * their values. Download posts in the same way but returns the file, which Xls.Sheet turns into
 * rows of cells.
 */
using System.Linq;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The 订单管理 list (order/order_list.aspx) and the lists' 导出.</summary>
    [Collection("site")]
    public class ListExportTests
    {
        private readonly SiteFixture site;

        public ListExportTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void OrderManagementSearchFindsAMadeOrder()
        {
            // The phone number is unique to this test, so the search finds only this order.
            site.Execute("insert into [Order] (id, orderNo, shipperTel, status, createTime, bookTime) values (uuid(), 'GL27-1', '13900002701', 10000, now(), now())");
            var c = site.Client().Login();
            c.Get("/admin/order/order_list.aspx");
            // The list shows at least one cell before any search.
            Assert.Contains("<td>", c.Html);
            c.Post("txtKey", "13900002701", "btnSearch", "x");
            Assert.Contains("<td>GL27-1</td>", c.Html);
        }

        [Theory]
        [InlineData("user/driver_list")]
        [InlineData("user/worker_list")]
        [InlineData("user/workerBlock_list")]
        [InlineData("user/workerpic_list")]
        [InlineData("user/shipper_list")]
        [InlineData("user/userlist")]
        [InlineData("user/userTblJober_list")]
        [InlineData("other/memberCenter/memberwithdraw_list")]
        [InlineData("other/memberCenter/memberworkerwithdraw_list")]
        [InlineData("other/rewardActivities/carveritybond_list")]
        public void AListStillOpensAfterItsExport(string list)
        {
            var c = site.Client().Login();
            c.Get("/admin/" + list + ".aspx");
            // The export must return a non-empty file.
            Assert.NotEmpty(c.Download("btnExport", "x"));
            // A plain reload after the download must still render the search form.
            c.Get("/admin/" + list + ".aspx");
            Assert.Contains("id=\"btnSearch\"", c.Html);
        }

        [Fact]
        public void RecruiterExportGivesTheListedRows()
        {
            // The name begins with the search key, and the company is the value expected in column
            // 3.
            site.Execute("insert into Usertbl (id, name, tel, userType, isLock, companyName, createTime) values (uuid(), '导测招聘', '13000002702', 1, 0, '导测公司', now())");
            var c = site.Client().Login();
            c.Get("/admin/user/userlist.aspx");
            // The first row is skipped; each remaining row gives column 0 (name) and column 3
            // (company), and only the recruiter seeded so far may match.
            Assert.Equal(new[] { "导测招聘|导测公司" }, Xls.Sheet(c.Download("txtKey", "导测", "btnExport", "x")).Skip(1).Select(r => r[0] + "|" + r[3]));
            // An admin tied to a city exports only that city's recruiters.
            site.Execute("insert into Usertbl (id, name, tel, userType, isLock, city, createTime) values (uuid(), '导测城招聘', '13000002703', 1, 0, '导测市', now())");
            // The password is stored as sha2 of 'pass' plus the salt 's', so Login with "pass"
            // works; areaname ties this admin to the city.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) values (1, 1, 'areaadmin27', sha2(concat('pass', 's'), 256), 's', '导测市经理', 0, now(), '导测市')");
            var area = site.Client().Login("areaadmin27", "pass", "导测市经理");
            area.Get("/admin/user/userlist.aspx");
            // The area admin's export holds only the city's recruiter, not the one seeded above
            // without a city.
            Assert.Equal(new[] { "导测城招聘" }, Xls.Sheet(area.Download("txtKey", "导测", "btnExport", "x")).Skip(1).Select(r => r[0]));
        }
    }
}
