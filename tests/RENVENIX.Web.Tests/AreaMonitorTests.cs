/*
 * Checks the area-monitor admin pages and their handler through a logged-in client and direct
 * table rows. Each test seeds AreaMonitor_User, Area, order or comment rows with SQL, drives the
 * handler through GETs and form posts, and then checks the JSON reply with Ajax.Field and the
 * saved columns with scalar queries. Ajax.PostForm builds the posts, and the handler replies with
 * a "code" field that is 0 on success and 500 on refusal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// Calls of the pages' scripts: form posts to a handler, and the fields of its JSON reply.
    /// </summary>
    public static class Ajax
    {
        /// <summary>
        /// Posts nameValues as name, value, name, value. Pairs are read two at a time, so an odd
        /// count leaves the last name without a value and indexing past the end throws.
        /// </summary>
        public static string PostForm(this AdminClient client, string path, params string[] nameValues)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            }
            return client.PostTo(path, new FormUrlEncodedContent(fields));
        }

        /// <summary>The first value of a JSON field (quotes removed).</summary>
        public static string Field(string json, string name)
        {
            // Captures what follows "name": up to the next quote, comma or brace, skipping an
            // opening quote. In {"code":0,"msg":"ok"}, "code" gives 0 and "msg" gives ok. A
            // missing field gives an empty match, and a value containing a comma is cut at it.
            return Regex.Match(json, "\"" + name + "\":\"?([^\",}]*)").Groups[1].Value;
        }
    }

    /// <summary>
    /// Shares the site fixture, so these tests run one after another with the other "site" tests
    /// rather than in parallel.
    /// </summary>
    [Collection("site")]
    public class AreaMonitorTests
    {
        private const string Am = "/admin/AreaMonitor/AreaMonitor.ashx";
        /// <summary>
        /// Seeds rows and reads columns straight from the database the site uses.
        /// </summary>
        private readonly SiteFixture site;
        private readonly AdminClient client;

        public AreaMonitorTests(SiteFixture site)
        {
            this.site = site;
            // xUnit builds a new instance for each test, so each test starts with its own
            // logged-in client.
            client = site.Client().Login();
        }

        private void User(string userId, string city, string area, decimal lat, decimal lng, decimal range, int status, int payStatus)
        {
            // The name is "班长" and the mobile is "133" plus the id, so user 2001 gets mobile
            // 1332001, which the keyword search and conflict message tests rely on.
            site.Execute("insert into AreaMonitor_User (UserId, Name, Mobile, City, Area, AreaLat, AreaLng, DistributionRange, Status, PayStatus, CreateTime) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, now())",
                userId, "班长" + userId, "133" + userId, city, area, lat, lng, range, status, payStatus);
        }

        private object Col(string column, string userId)
        {
            // The column name is pasted into the SQL, while the user id goes in as a parameter.
            return site.Scalar("select " + column + " from AreaMonitor_User where UserId=@p0", userId);
        }

        [Fact]
        public void DealerConfigsAreAddedOncePerCityEditedAndListed()
        {
            // Two enabled cities, which the citylist action is expected to offer to the add page.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 990001, '经销城甲', 1), (uuid(), 990002, '经销城乙', 1)");
            client.Get("/admin/qusay/AreaMonitor_Config.aspx");
            Assert.Contains("AreaMonitor.ashx?action=list", client.Html);
            client.Get("/admin/AreaMonitor/AreaMonitorAdd.aspx");
            Assert.Contains("id=\"OperationQrUrl\"", client.Html);
            Assert.Contains("\"经销城甲\"", client.Get(Am + "?action=citylist"));

            string[] config = { "DefaultRange", "3", "Deposit", "500", "OperationMobile", "021-1", "OperationQrUrl", "/oss/q.png", "IsEnable", "true" };
            Assert.StartsWith("{\"code\":0,", client.PostForm(Am, new[] { "action", "add", "City", "经销城甲" }.Concat(config).ToArray()));
            Assert.StartsWith("{\"code\":0,", client.PostForm(Am, new[] { "action", "add", "City", "经销城乙" }.Concat(config).ToArray()));
            // Adding the first city again is refused with code 500, and the count below shows no
            // second row was written.
            Assert.StartsWith("{\"code\":500,", client.PostForm(Am, new[] { "action", "add", "City", "经销城甲" }.Concat(config).ToArray()));
            Assert.Equal(1L, Convert.ToInt64(site.Scalar("select count(*) from AreaMonitor_Config where City='经销城甲'")));

            string id = site.Scalar("select Id from AreaMonitor_Config where City='经销城乙'").ToString();
            client.PostForm(Am, "action", "edit", "Id", id, "City", "经销城乙", "DefaultRange", "6.5", "Deposit", "350.5", "OperationMobile", "0571-2", "OperationQrUrl", "", "IsEnable", "false");
            // The deposit posted as 350.5 is read back with two decimals.
            Assert.Equal("350.50", Ajax.Field(client.Get(Am + "?action=info&id=" + id), "Deposit"));
            Assert.Equal(false, site.Scalar("select IsEnable from AreaMonitor_Config where Id=@p0", id));
            string list = client.Get(Am + "?action=list");
            // The list reply carries a page count envelope before the rows array.
            Assert.Matches("^\\{\"code\":0,\"msg\":\"ok\",\"dataCount\":\\d+,\"data\":\\[", list);
            Assert.Contains("\"City\":\"经销城甲\"", list);
        }

        [Fact]
        public void UserListFiltersAndUserChangesAreSaved()
        {
            // User 2001 has no area and status 1, unpaid. User 2002 has area 东区, status 2 and pay
            // status 1.
            User("2001", "监测城", "", 0, 0, 3, 1, 0);
            User("2002", "监测城", "东区", 11, 101, 2, 2, 1);
            client.Get("/admin/AreaMonitor/AreaMonitorUserList.aspx");
            Assert.Contains("action=userlist", client.Html);

            string passed = client.Get(Am + "?action=userlist&city=" + Uri.EscapeDataString("监测城") + "&status=2&payStatus=1");
            Assert.Equal("1", Ajax.Field(passed, "dataCount"));
            Assert.Equal("2002", Ajax.Field(passed, "UserId"));
            // The keyword 1332001 matches only the mobile of user 2001.
            Assert.Equal("2001", Ajax.Field(client.Get(Am + "?action=userlist&sereaKwd=1332001&payStatus=0"), "UserId"));
            // Only 2002 has an area, and it is the one the area list returns for the city.
            Assert.Equal("2002", Ajax.Field(client.Get(Am + "?action=arealist&city=" + Uri.EscapeDataString("监测城")), "UserId"));

            client.PostForm(Am, "action", "changestatus", "userId", "2001", "status", "2");
            client.PostForm(Am, "action", "remark", "userId", "2001", "remark", "已培训");
            client.PostForm(Am, "action", "changerange", "userId", "2001", "range", "4.5");
            Assert.StartsWith("{\"code\":0,", client.PostForm(Am, "action", "setdisablewithdraw", "userId", "2001"));
            // The range posted as 4.5 is stored as the decimal 4.50. The object arrays compare
            // each boxed value with Equals.
            Assert.Equal(new object[] { 2, "已培训", 4.50m, true }, new[] { Col("Status", "2001"), Col("Remark", "2001"), Col("DistributionRange", "2001"), Col("DisableWithdraw", "2001") });
            client.PostForm(Am, "action", "cleardisablewithdraw", "userId", "2001");
            Assert.Equal(false, Col("DisableWithdraw", "2001"));
            // Changing an unknown user is refused with code 500.
            Assert.StartsWith("{\"code\":500,", client.PostForm(Am, "action", "setdisablewithdraw", "userId", "no-such-user"));
        }

        [Fact]
        public void OverlappingAreasAreRefused()
        {
            // The two areas sit 0.3 degrees apart in each coordinate, both with a range of 2, and
            // the check below finds no conflict between them.
            User("3001", "冲突城", "甲区", 10m, 100m, 2, 2, 1);
            User("3002", "冲突城", "乙区", 10.3m, 100.3m, 2, 2, 1);
            Assert.StartsWith("{\"code\":0,\"msg\":\"ok\",", client.PostForm(Am, "action", "checkareaisconflict", "userId", "3001"));

            // Moving 3002 to 0.01 degrees from 3001 is refused. The message names area 甲区 and the
            // mobile of 3001.
            string refused = client.PostForm(Am, "action", "updatearea", "userId", "3002", "lat", "10.01", "lng", "100.01", "city", "冲突城", "areaName", "新区");
            Assert.Equal("操作失败：与区域甲区冲突，班长号码：1333001", Ajax.Field(refused, "msg"));
            // The refusal leaves the stored area unchanged.
            Assert.Equal("乙区", Col("Area", "3002"));

            client.PostForm(Am, "action", "updatearea", "userId", "3002", "lat", "10.123456", "lng", "100.2", "city", "冲突城", "areaName", "新区");
            // The accepted move keeps all six decimals of the latitude.
            Assert.Equal(new object[] { "新区", 10.123456m }, new[] { Col("Area", "3002"), Col("AreaLat", "3002") });
            client.PostForm(Am, "action", "changerange", "userId", "3001", "range", "30");
            // Widening 3001's range to 30 makes it overlap 3002's new area.
            Assert.Contains("与区域新区冲突", client.PostForm(Am, "action", "checkareaisconflict", "userId", "3001"));
        }

        [Fact]
        public void PanelCountsTheAreaOrdersAndPagesThem()
        {
            User("4001", "面板城", "南区", 12, 102, 3, 2, 1);
            // Three type-3 orders and one type-1 order, all linked to user 4001 below. PM1 and PM2
            // are the two orders checked as complete, summing 100.40 + 200.30 = 300.70.
            site.Execute(@"insert into [Order] (id, orderNo, OrderTypes, status, cancelStatus, totalAmount, createTime, bookTime) values
                (uuid(), 'PM1', 3, 30700, 0, 100.40, now(), now()), (uuid(), 'PM2', 3, 30800, 0, 200.30, now(), now()),
                (uuid(), 'PM3', 3, 30100, 0, 50, now(), now()), (uuid(), 'PM4', 1, 30700, 0, 60, now(), now())");
            site.Execute("insert into AreaMonitor_Orders (AreaUserId, OrderNo, Status, CreateTime) values ('4001', 'PM1', 2, now()), ('4001', 'PM2', 2, now()), ('4001', 'PM3', 2, now()), ('4001', 'PM4', 1, now())");
            site.Execute("insert into comment (id, orderNo, star, createTime) values (uuid(), 'PM1', 4, now())");

            string panel = client.Get(Am + "?action=mypanel&userId=4001");
            var figures = new[] { "OrderCount", "DistributeOrderCount", "CompleteOrderCount", "CompleteOrderAmount", "CompleteRate", "GoodsComment", "GoodsCommentRate", "AreaName" }
                .Select(f => Ajax.Field(panel, f));
            // Two completed out of three distributed orders is expected to read 66.00%, not
            // 66.67%. One commented order out of the two completed gives 50.00%.
            Assert.Equal(new[] { "4", "3", "2", "300.70", "66.00%", "4.50", "50.00%", "南区" }, figures);

            string page2 = client.Get(Am + "?action=myareaorder&userId=4001&page=2&limit=3");
            // With a page size of 3, page 2 holds the one remaining order of the four.
            Assert.Equal("4", Ajax.Field(page2, "dataCount"));
            Assert.Equal("PM1", Ajax.Field(page2, "orderNo"));
        }
    }
}
