/*
 * Seeds one fixed data set of drivers, workers, packages, snap-buy logs, fee logs and orders, then
 * exercises the member center's lists, filters, totals, exports and edit pages against it. The
 * seed runs once per test process, because xUnit builds a new class instance for each test while
 * the database is shared. Most list tests go through Page, which searches by the seeded city id
 * 940100 so only seeded rows show. Names and Totals read the result back from the HTML, Q reads
 * the database, and Save posts an edit form and returns the message from its script. Expected
 * totals are sums of the seeded amounts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static RENVENIX.Web.Tests.Xls;

namespace RENVENIX.Web.Tests
{
    /// <summary>The member center of other/memberCenter: VIP members, snap-buy logs, fee payments and the VIP packages.</summary>
    [Collection("site")]
    public class MemberCenterTests
    {
        /// <summary>
        /// Fixed ids let tests and later inserts refer to the seeded rows. D are drivers, W
        /// workers, G the VIP packages, and Car and Type the new car and worker types.
        /// </summary>
        private const string D1 = "19000000-0000-0000-0000-000000000001", D2 = "19000000-0000-0000-0000-000000000002",
            W1 = "19000000-0000-0000-0000-000000000003", W2 = "19000000-0000-0000-0000-000000000004",
            G1 = "19100000-0000-0000-0000-000000000001", G2 = "19100000-0000-0000-0000-000000000002", WG = "19100000-0000-0000-0000-000000000003",
            Car1 = "19200000-0000-0000-0000-000000000001", Car2 = "19200000-0000-0000-0000-000000000002",
            Type1 = "19300000-0000-0000-0000-000000000001", Type2 = "19300000-0000-0000-0000-000000000002";
        /// <summary>
        /// This is static so the seed runs once per process, not once per test instance.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public MemberCenterTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            // Two open cities (会测市 in the region dictionary for the lists' city picker), two car types and two worker types with new codes.
            site.Execute("insert into City (id, name, pid, level) values (940100, '会测市', 940, 2)");
            // Two open areas are added, 940100 and 940200. Only 940100 also gets a City row.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 940100, '会测市', 1), (uuid(), 940200, '会测二市', 1)");
            foreach (var t in new[] { "CarTypeDictionary", "WorkerTypeDictionary" })
            {
                string a = t[0] == 'C' ? Car1 : Type1, b = t[0] == 'C' ? Car2 : Type2;
                // Each new type takes the next code in its table. If max(code) is 5, the first
                // insert gets 6 and the second gets 7; an empty table starts at 1. t[0] picks the
                // car or worker ids and names.
                site.Execute("insert into " + t + " (id, code, name, status) select @p0, coalesce(max(code), 0) + 1, @p1, 1 from " + t, a, t[0] == 'C' ? "会测小车" : "会测搬运");
                site.Execute("insert into " + t + " (id, code, name, status) select @p0, coalesce(max(code), 0) + 1, @p1, 1 from " + t, b, t[0] == 'C' ? "会测大车" : "会测保洁");
            }
            // A driver's carType holds the type's code, looked up from its fixed id, not the id
            // itself.
            site.Execute("insert into UserBusiness (id, name, tel, city, carNo, FreeSnapCount, createTime, carType) values " +
                "(@p0, '会测甲', '13919000001', '会测市', '会A1', 2, '2032-01-01', (select code from CarTypeDictionary where id=@p2)), " +
                "(@p1, '会测乙', '13919000002', '会测市', '会B2', 0, '2032-01-02', (select code from CarTypeDictionary where id=@p3))", D1, D2, Car1, Car2);
            // Only 会测丙 is a VIP worker and has free snaps (3); 会测丁 has neither.
            site.Execute("insert into UserWorker (id, name, tel, city, FreeSnapCount, isVIPUser, createTime, workerType) values " +
                "(@p0, '会测丙', '13919000003', '会测市', 3, 1, '2032-01-01', (select code from WorkerTypeDictionary where id=@p2)), " +
                "(@p1, '会测丁', '13919000004', '会测市', 0, 0, '2032-01-02', (select code from WorkerTypeDictionary where id=@p3))", W1, W2, Type1, Type2);
            site.Execute("insert into UserVIPGroupSetting (id, name, amount, discountAmount, status, recommendType, orderTypes, serviceDay, createTime) values " +
                "(@p0, '会测月卡', 100, 80, 1, 1, 1, 30, '2032-01-01'), (@p1, '会测季卡', 300, 250, 1, 0, 2, 90, '2032-01-02')", G1, G2);
            site.Execute("insert into WorkerVIPGroupSetting (id, name, amount, discountAmount, status, serviceDay, createTime) values (@p0, '会测工卡', 50, 40, 1, 30, '2032-01-01')", WG);
            // Driver package amounts 80 and 250 are the source of the 330 total on the member
            // list.
            site.Execute("insert into UserVIPSettingCorrelation (id, userId, userVIPGroupSettingId, amount, serviceDays, startTime, endTime, createTime) values " +
                "(uuid(), @p0, @p2, 80, 30, '2032-02-01', '2032-03-02', '2032-02-01'), (uuid(), @p1, @p3, 250, 90, '2032-02-05', '2032-05-05', '2032-02-05')", D1, D2, G1, G2);
            // The worker relations cost 40 and 0, so the worker member total is 40 and 会测丁 is the
            // zero-amount member.
            site.Execute("insert into WorkerVIPSettingCorrelation (id, userId, userVIPGroupSettingId, amount, serviceDays, startTime, endTime, createTime) values " +
                "(uuid(), @p0, @p2, 40, 30, '2032-02-01', '2032-03-02', '2032-02-01'), (uuid(), @p1, @p2, 0, 30, '2032-02-05', '2032-03-06', '2032-02-05')", W1, W2, WG);
            // The driver snap-buy logs total 50, but only the 20 log has status 1, which matches
            // the 20.00 paid total.
            site.Execute("insert into UserVIPSnapBuyLog (id, userId, amount, status, serviceDays, createTime) values (uuid(), @p0, 20, 1, 7, '2032-02-01'), (uuid(), @p1, 30, 0, 7, '2032-02-03')", D1, D2);
            // The worker snap-buy logs are both status 1; the second is free at amount 0, giving
            // 15.00 in total and 15.00 paid.
            site.Execute("insert into WorkerVIPSnapBuyLog (id, userId, amount, status, serviceDays, createTime) values (uuid(), @p0, 15, 1, 7, '2032-02-01'), (uuid(), @p1, 0, 1, 7, '2032-02-03')", W1, W2);
            // The two fee logs differ in pay type and city. 会测乙's log city 会测二市 is what its export
            // row shows.
            site.Execute("insert into UserVIPAccountLog (id, userId, amount, orderTradeNo, status, payType, city, createTime) values " +
                "(uuid(), @p0, 80, 'HC-U1', 1, 1, '会测市', '2032-02-01'), (uuid(), @p1, 250, 'HC-U2', 1, 2, '会测二市', '2032-02-05')", D1, D2);
            // The worker fee logs total 100; HC-W2 is the one later refunded.
            site.Execute("insert into WorkerVIPAccountLog (id, userId, amount, orderTradeNo, status, payType, city, createTime) values " +
                "(uuid(), @p0, 40, 'HC-W1', 1, 1, '会测市', '2032-02-01'), (uuid(), @p1, 60, 'HC-W2', 1, 3, '会测市', '2032-02-05')", W1, W2);
            // 会测丙 took two worker orders today (the recent-orders filter), 会测甲 one finished move.
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, cancelStatus, businessId, createTime, finishTime) values " +
                "(uuid(), 'HC-O1', 3, 30800, 0, @p0, now(), now()), (uuid(), 'HC-O2', 3, 30800, 0, @p0, now(), now()), (uuid(), 'HC-O3', 1, 11100, 0, @p1, now(), now())", W1, D1);
        }

        /// <summary>A logged-in client on a member center page, searched by the city 会测市 (the lists' own rows only).</summary>
        private AdminClient Page(string page, params string[] fields)
        {
            // A new logged-in client is used for each call, so no filter state carries over
            // between tests.
            var c = site.Client().Login();
            c.Get("/admin/other/memberCenter/" + page);
            // The city search comes first and the extra name/value pairs follow, so callers can
            // add filters to the same post.
            c.Post(new[] { "isCheckArea", "on", "hfCity", "940100", "btnSearch", "x" }.Concat(fields).ToArray());
            return c;
        }

        private static string Names(AdminClient c)
        {
            // This collects seeded names in page order from cells that may carry a driver prefix.
            // An empty page gives an empty string.
            return string.Join(",", Regex.Matches(c.Html, "<td>(?:司机：)?(会测[甲乙丙丁])").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private static string Totals(AdminClient c, params string[] ids)
        {
            // This joins the text of each named element with single spaces, in the order the ids
            // are given.
            return string.Join(" ", ids.Select(c.Text));
        }

        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        [Fact]
        public void DriverMembersByCityPhoneCarAndVipTypeWithTotals()
        {
            var c = Page("member_list.aspx");
            Assert.Equal("会测乙,会测甲", Names(c));
            // There are 2 members and 80 + 250 = 330.
            Assert.Equal("2 330", Totals(c, "totalCount", "totalAmount"));
            Assert.Contains("<td>会A1</td><td>会测小车</td>", c.Html);
            c.Post("isCheckArea", "on", "hfCity", "940100", "txtKey", "13919000001", "btnSearch", "x");
            Assert.Equal("会测甲 1 80", Names(c) + " " + Totals(c, "totalCount", "totalAmount"));
            // VIP type 0 keeps only 会测乙.
            c.Post("isCheckArea", "on", "hfCity", "940100", "txtKey", "", "ddlVipType", "0", "btnSearch", "x");
            Assert.Equal("会测乙 1 250", Names(c) + " " + Totals(c, "totalCount", "totalAmount"));
            // This list's car filter takes the car type's id. The 2032-02-01 day matches only
            // 会测甲's package.
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlVipType", "-1", "ddlOpenCar", Car1, "txtStar", "2032-02-01", "txtEnd", "2032-02-01", "btnSearch", "x");
            Assert.Equal("会测甲 1 80", Names(c) + " " + Totals(c, "totalCount", "totalAmount"));
            // An unknown phone finds no one; the export holds the approved award records, under its own headings.
            c.Post("isCheckArea", "on", "hfCity", "940100", "txtKey", "13919000999", "btnSearch", "x");
            // With no names the joined string starts with a space, so " 0 0" means nobody found
            // with zero totals.
            Assert.Equal(" 0 0", Names(c) + " " + Totals(c, "totalCount", "totalAmount"));
            // Row 0 of the export is its heading row.
            Assert.Equal(new[] { "司机姓名", "电话", "城市", "领取金额", "领取时间" }, Sheet(c.Download("btnExport", "x"))[0]);
        }

        [Fact]
        public void WorkerMembersByRecentOrdersFreeOrPaidFreeCountsAndTypeWithTotalsAndExport()
        {
            var c = Page("Workermember_list.aspx");
            Assert.Equal("会测丁,会测丙", Names(c));
            // There are two members and the amounts are 40 + 0 = 40.
            Assert.Equal("2 1 40", Totals(c, "totalCount", "totalFree", "totalAmount"));
            Assert.Contains("<td>会测丙</td><td>13919000003</td><td>会测市</td><td>会测搬运</td>", c.Html);
            // Skip(1) drops the heading row. The export must list the same members in the same
            // order as the page.
            Assert.Equal(new[] { "会测丁", "会测丙" }, Sheet(c.Download("isCheckArea", "on", "hfCity", "940100", "btnExport", "x")).Skip(1).Select(r => r[0]));
            // A 7-day window with at least 2 orders leaves only 会测丙, who has two orders today.
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlRecentDay", "7", "txtNum", "2", "btnSearch", "x");
            Assert.Equal("会测丙 1", Names(c) + " " + c.Text("totalCount"));
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlRecentDay", "", "txtNum", "", "ddlFreeType", "0", "btnSearch", "x");
            Assert.Equal("会测丁", Names(c));
            // The VIP box keeps only 会测丙, the one seeded with isVIPUser 1.
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlFreeType", "-1", "cbvip", "on", "btnSearch", "x");
            Assert.Equal("会测丙 1", Names(c) + " " + c.Text("totalCount"));
            // The worker type filter with Type2 leaves 会测丁, whose package amount is 0.
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlOpenCar", Type2, "btnSearch", "x");
            Assert.Equal("会测丁 1 0", Names(c) + " " + Totals(c, "totalCount", "totalAmount"));
        }

        [Fact]
        public void SnapBuyLogsOfDriversAndWorkersWithPaidTotalsAndExports()
        {
            var c = Page("UserVipSnapBuyMember_list.aspx");
            Assert.Equal("会测乙,会测甲", Names(c));
            // The total is 20 + 30 = 50.00, and only the paid 20 log counts toward the paid total.
            Assert.Equal("50.00 20.00", Totals(c, "totalAmount", "totalPaid"));
            Assert.Contains("<td>未支付</td>", c.Html);
            Assert.Equal(new[] { "会测乙", "会测甲" }, Sheet(c.Download("isCheckArea", "on", "hfCity", "940100", "btnExport", "x")).Skip(1).Select(r => r[0]));
            c.Post("isCheckArea", "on", "hfCity", "940100", "cbvip", "on", "btnSearch", "x");
            Assert.Equal("会测甲 20.00", Names(c) + " " + c.Text("totalAmount"));
            // A log whose driver was deleted is exported without a name.
            site.Execute("insert into UserVIPSnapBuyLog (id, userId, amount, status, serviceDays, createTime) values (uuid(), uuid(), 25, 1, 7, '2032-02-02')");
            // The single-day range isolates this row; its last column is the amount.
            Assert.Equal(new[] { "25.00" }, Sheet(c.Download("txtStar", "2032-02-02", "txtEnd", "2032-02-02", "btnExport", "x")).Skip(1).Select(r => r.Last()));
            // Posting a page number keeps the browser on the list page.
            c.Post("txtPageNum", "1");
            Assert.Equal("/admin/other/memberCenter/UserVipSnapBuyMember_list.aspx", c.Url);

            c = Page("WorkerVipSnapBuyMember_list.aspx");
            Assert.Equal("会测丁,会测丙", Names(c));
            // The free log has amount 0, so both money totals are 15.00 and one user with one free
            // log is counted.
            Assert.Equal("15.00 15.00 1 1", Totals(c, "totalAmount", "totalPaid", "totalFreeUsers", "totalFree"));
            c.Post("isCheckArea", "on", "hfCity", "940100", "ddlFreeType", "0", "btnSearch", "x");
            Assert.Equal("会测丁 0.00", Names(c) + " " + c.Text("totalAmount"));
            Assert.Equal(new[] { "会测丁", "会测丙" }, Sheet(c.Download("isCheckArea", "on", "hfCity", "940100", "ddlFreeType", "-1", "btnExport", "x")).Skip(1).Select(r => r[0]));
        }

        [Fact]
        public void DriverFeePaymentsByNameCityAndCarWithIncomeAndExport()
        {
            // This page is used without Page's city search, so the name key alone finds 会测乙.
            var c = site.Client().Login();
            c.Get("/admin/other/memberCenter/memberwithdraw_list.aspx");
            c.Post("txtKey", "会测乙", "btnSearch", "x");
            Assert.Equal("会测乙 250.00", Names(c) + " " + c.Text("totalAmount"));
            Assert.Contains("<td>支付宝支付</td>", c.Html);
            c.Post("txtKey", "", "txtStar", "2032-02-01", "txtEnd", "2032-02-05", "ddlOpenCity", "会测市", "btnSearch", "x");
            Assert.Equal("会测乙,会测甲 330.00", Names(c) + " " + c.Text("totalAmount"));
            // Unlike the member list, this page's car filter takes the type's code, read from the
            // database by id.
            c.Post("txtStar", "2032-02-01", "txtEnd", "2032-02-05", "ddlOpenCity", "会测市", "ddlOpenCar", Q("select code from CarTypeDictionary where id=@p0", Car1), "btnSearch", "x");
            Assert.Equal("会测甲 80.00", Names(c) + " " + c.Text("totalAmount"));
            var sheet = Sheet(c.Download("txtKey", "13919000002", "txtStar", "", "txtEnd", "", "btnExport", "x"));
            // The first column joins the driver prefix, name and phone. The last column is the fee
            // log's own city, 会测二市, not the driver's city.
            Assert.Equal(new[] { "司机：会测乙13919000002", "250.00", "HC-U2", "成功", "支付宝支付", "会测二市" }, sheet[1].Take(6));
        }

        [Fact]
        public void WorkerFeePaymentsWithRefundsAndTheirTotals()
        {
            var c = site.Client().Login();
            c.Get("/admin/other/memberCenter/memberworkerwithdraw_list.aspx");
            c.Post("txtStar", "2032-02-01", "txtEnd", "2032-02-05", "ddlOpenCity", "会测市", "btnSearch", "x");
            // The total is 40 + 60 = 100.00 and no refunds yet.
            Assert.Equal("会测丁,会测丙 100.00 0", Names(c) + " " + Totals(c, "totalAmount", "totalRefund"));
            // The refund call carries the trade number, pay type and amount of each log.
            Assert.Contains("refund('HC-W1', 1, '40.00')", c.Html);
            Assert.Contains("原路退款", c.Html);
            // The refund goes through the admin ajax handler with HC-W2's trade number, pay type 3
            // and amount 60.
            c.Get("/admin/ajax/admin_ajax.ashx?action=workerviprefund&id=HC-W2&p=3&amount=60");
            Assert.Contains("操作成功", c.Html);
            // The refund adds 60 to the worker's balance and sets the log's status to 2.
            Assert.Equal("60.00 2", Q("select totalBalance from UserWorker where id=@p0", W2) + " " + Q("select status from WorkerVIPAccountLog where orderTradeNo='HC-W2'"));
            c.Get("/admin/other/memberCenter/memberworkerwithdraw_list.aspx");
            // The refunded 60 moves from the amount total to the refund total, leaving 40.00.
            Assert.Equal("40.00 60.00", Totals(c, "totalAmount", "totalRefund"));
            Assert.Contains("<td>已退款</td>", c.Html);
            // The worker type filter also takes the type's code, not its id.
            c.Post("txtStar", "2032-02-01", "txtEnd", "2032-02-05", "ddlOpenCity", "会测市", "ddlOpenCar", Q("select code from WorkerTypeDictionary where id=@p0", Type1), "btnSearch", "x");
            Assert.Equal("会测丙", Names(c));
        }

        /// <summary>Saves an edit page's form: its fields, and the hidden pick lists its script fills.</summary>
        private static string Save(AdminClient c, string page, params string[] fields)
        {
            c.Get("/admin/other/memberCenter/" + page);
            c.Post(fields.Concat(new[] { "btnSubmit", "x" }).ToArray());
            // The message is the first argument of the page's linkUrl script call. It is an empty
            // string when the response has none.
            return Regex.Match(c.Html, "linkUrl\\(\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void DriverPrivilegesAndPackagesWithTheirCitiesCarsAndPrivileges()
        {
            var c = site.Client().Login();
            // hfArea and hfCar are comma-terminated name lists. Two cities times two cars gives
            // four UserVIPSetting rows.
            Assert.Equal("保存成功！", Save(c, "memberitemsetting_edit.aspx", "txtName", "会测派单", "txtamount", "5", "rbLock", "1", "hfArea", "会测市,会测二市,", "hfCar", "会测小车,会测大车,"));
            string item = Q("select id from UserVIPItemSetting where name='会测派单'");
            Assert.Equal("4", Q("select count(*) from UserVIPSetting where userVIPSettingItemId=@p0 and status=1 and amount=5", item));
            // Editing keeps the privilege (one row) and replaces its cities and cars.
            Save(c, "memberitemsetting_edit.aspx?action=edit&id=" + item, "txtName", "会测派单", "txtamount", "6", "rbLock", "1", "hfArea", "会测市,", "hfCar", "会测小车,");
            // Editing to one city and one car leaves one privilege row and one setting row, at
            // amount 6.00.
            Assert.Equal("1 1 6.00", Q("select count(*) from UserVIPItemSetting where name='会测派单'") + " " + Q("select count(*) from UserVIPSetting where userVIPSettingItemId=@p0", item) + " " + Q("select amount from UserVIPSetting where userVIPSettingItemId=@p0", item));
            // An amount that is not a number is refused before the privilege is touched.
            Assert.Equal("请输入正确的金额!", Save(c, "memberitemsetting_edit.aspx?action=edit&id=" + item, "txtName", "会测派单", "txtamount", "", "rbLock", "1", "hfArea", "会测市,", "hfCar", "会测小车,"));
            // The counts and amount are unchanged after the refused save.
            Assert.Equal("1 1 6.00", Q("select count(*) from UserVIPItemSetting where name='会测派单'") + " " + Q("select count(*) from UserVIPSetting where userVIPSettingItemId=@p0", item) + " " + Q("select amount from UserVIPSetting where userVIPSettingItemId=@p0", item));
            c.Get("/admin/other/memberCenter/memberitemsetting_list.aspx");
            // Whitespace is collapsed so the pattern can span the list's line breaks.
            Assert.Matches("会测派单</td>.*?<td>6.00</td>\\s*<td>会测市</td><td>会测小车</td>", Regex.Replace(c.Html, "\\s+", " "));

            // A package with no privilege in hfItemId is refused.
            Assert.Equal("请选择特权", Save(c, "membergroupsetting_edit.aspx", "txtName", "会测年卡", "txtAmount", "1000", "txtDiscountAmount", "800", "txtServiceDay", "365", "selViptype", "1", "selOrdertype", "2", "hfArea", "会测市,会测二市,", "hfCar", "会测小车,"));
            Assert.Equal("保存成功", Save(c, "membergroupsetting_edit.aspx", "txtName", "会测年卡", "txtAmount", "1000", "txtDiscountAmount", "800", "txtServiceDay", "365", "selViptype", "1", "selOrdertype", "2",
                "hfArea", "会测市,会测二市,", "hfCar", "会测小车,", "hfItemId", item + ","));
            string group = Q("select id from UserVIPGroupSetting where name='会测年卡'");
            // Two cities times one car for one privilege gives two correlation rows.
            Assert.Equal("2", Q("select count(*) from UserVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0 and userVIPItemSettingId=@p1", group, item));
            c.Get("/admin/other/memberCenter/membergroupsetting_list.aspx");
            // This filter takes the city id 940200 and the car id, while the edit form takes
            // names.
            c.Post("ddlarea", "940200", "dllCartype", Car1, "btnSearch", "x");
            Assert.Contains("<td>会测年卡</td>", c.Html);
            // Either city order is accepted.
            Assert.Matches("<td>会测(二)?市,会测(二)?市</td><td>会测小车</td>", c.Html);
            // The package has no link to Car2, so it drops out.
            c.Post("ddlarea", "940200", "dllCartype", Car2, "btnSearch", "x");
            Assert.DoesNotContain("会测年卡", c.Html);
            Save(c, "membergroupsetting_edit.aspx?action=edit&id=" + group, "txtName", "会测年卡", "txtAmount", "900", "txtDiscountAmount", "700", "txtServiceDay", "365", "selViptype", "0", "selOrdertype", "1",
                "hfArea", "会测市,", "hfCar", "会测小车,会测大车,", "hfItemId", item + ",");
            // One city times two cars gives two rows for 940100. The new discount and order type
            // are saved too.
            Assert.Equal("2 700.00 1", Q("select count(*) from UserVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0 and areaId='940100'", group) + " " +
                Q("select discountAmount from UserVIPGroupSetting where id=@p0", group) + " " + Q("select orderTypes from UserVIPGroupSetting where id=@p0", group));
            // A blank amount saves nothing and keeps the package's cities, cars and privileges.
            Save(c, "membergroupsetting_edit.aspx?action=edit&id=" + group, "txtName", "会测年卡", "txtAmount", "", "txtDiscountAmount", "700", "txtServiceDay", "365", "selViptype", "0", "selOrdertype", "1",
                "hfArea", "会测市,", "hfCar", "会测小车,会测大车,", "hfItemId", item + ",");
            // Two correlation rows remain, so the blank amount left the links untouched.
            Assert.Equal("2", Q("select count(*) from UserVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0", group));
        }

        [Fact]
        public void WorkerPackagesWithTheirCitiesAndWorkerTypes()
        {
            var c = site.Client().Login();
            // hidvalue becomes the package detail text. Two cities times two worker types are
            // saved as links.
            Assert.Equal("保存成功", Save(c, "workergroupsetting_edit.aspx", "txtName", "会测工人年卡", "txtAmount", "500", "txtDiscountAmount", "450", "txtServiceDay", "365", "rbUserGroup", "1",
                "tbaddOrderRemark", "下单送券", "hidvalue", "会测详情", "rbLock", "1", "hfArea", "会测市,会测二市,", "hfCar", "会测搬运,会测保洁,"));
            // The response stays on the edit page; the list page appears only as the quoted script
            // target.
            Assert.Equal("/admin/other/memberCenter/workergroupsetting_edit.aspx", c.Url);
            Assert.Contains("\"Workergroupsetting_list.aspx\"", c.Html);
            string group = Q("select id from WorkerVIPGroupSetting where name='会测工人年卡'");
            // There are four links, two cities times two types, and the detail text is stored.
            Assert.Equal("4 会测详情", Q("select count(*) from WorkerVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0", group) + " " + Q("select packageDetail from WorkerVIPGroupSetting where id=@p0", group));
            c.Get("/admin/other/memberCenter/Workergroupsetting_list.aspx");
            // The list shows the user group label and the order remark.
            Assert.Matches("会测工人年卡</td>.*?<td>新用户</td><td>下单送券</td>", Regex.Replace(c.Html, "\\s+", " "));
            Save(c, "workergroupsetting_edit.aspx?action=edit&id=" + group, "txtName", "会测工人年卡", "txtAmount", "500", "txtDiscountAmount", "400", "txtServiceDay", "365", "rbUserGroup", "2",
                "rbLock", "1", "hfArea", "会测二市,", "hfCar", "会测保洁,");
            // The edit leaves one link, stored with the city id 940200 for 会测二市, and the new
            // discount of 400.00.
            Assert.Equal("1 940200 400.00", Q("select count(*) from WorkerVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0", group) + " " +
                Q("select areaId from WorkerVIPGroupSettingCorrelation where userVIPGroupSettingId=@p0", group) + " " + Q("select discountAmount from WorkerVIPGroupSetting where id=@p0", group));
        }
    }
}
