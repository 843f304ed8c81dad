/*
 * Seeds one shared set of finance rows, then drives the admin finance pages under /admin/other/
 * and checks what they show and export. The constructor inserts the rows once, guarded by a static
 * flag, because xUnit builds a new instance of the class for each test. Each test logs in through
 * Page, posts search form fields, and then checks the 财测 names in page order, the text of the
 * total labels, and the spreadsheet rows that Sheet reads from a download. Some tests also change
 * data through an ajax call or an edit form and then read it back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static RENVENIX.Web.Tests.Xls;

namespace RENVENIX.Web.Tests
{
    /// <summary>The finance pages of other/: withdrawals, bonds, account flow, reports, top-ups, phone-VIP purchases, invoices.</summary>
    [Collection("site")]
    public class FinanceTests
    {
        /// <summary>
        /// Fixed GUIDs for the seeded people, bond withdrawal and invoice, so that tests can put
        /// them in URLs, ajax calls and SQL parameters. All other seeded rows get uuid() ids.
        /// </summary>
        private const string D1 = "f1000000-0000-0000-0000-000000000001", D2 = "f1000000-0000-0000-0000-000000000002", W1 = "f1000000-0000-0000-0000-000000000003",
            S1 = "f1000000-0000-0000-0000-000000000004", U1 = "f1000000-0000-0000-0000-000000000005", E1 = "f1000000-0000-0000-0000-000000000006",
            B1 = "f2000000-0000-0000-0000-000000000001", I1 = "f3000000-0000-0000-0000-000000000001";
        /// <summary>
        /// Static, so it holds for the whole test run. Without it each test would insert the rows
        /// again, and the expected totals and row counts would no longer hold.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public FinanceTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            site.Execute("insert into City (id, name, pid, level) values (9301, '财城', 93, 2)");
            // 财测甲 takes the code of the 顺丰车 car type and lives in 财城 (city 9301, inserted above).
            // The city and car-type filters in AccountFlowByCityAndCarType rely on this.
            site.Execute("insert into UserBusiness (id, name, tel, city, carType) values (@p0, '财测甲', '13911000001', '财城', (select code from CarTypeDictionary where name='顺丰车' limit 1)), (@p1, '财测乙', '13911000002', '财二城', 0)", D1, D2);
            site.Execute("insert into UserWorker (id, name, tel) values (@p0, '财测工', '13911000003')", W1);
            site.Execute("insert into UserShipper (id, name, tel, city) values (@p0, '财测货', '13911000004', '财城')", S1);
            site.Execute("insert into Usertbl (id, name, tel, city) values (@p0, '财测聘', '13911000005', '财城')", U1);
            site.Execute("insert into Endorser (id, name, tel) values (@p0, '财测代', '13911000006')", E1);
            // The discountAmount and transNo of these orders come back on the account-flow and
            // shipper pages through orderNo CW-1 and CW-2, for example 10.00 and WT-1.
            site.Execute("insert into [Order] (id, orderNo, status, totalAmount, discountAmount, payType, transNo, areaName, createTime) values " +
                "(uuid(), 'CW-1', 11100, 200, 10, 1, 'WT-1', '财城', '2031-03-01'), (uuid(), 'CW-2', 11100, 100, 0, 2, 'ZT-2', '财二城', '2031-03-02')");
            // B1 is 财测甲's row with status 1/1 and is the one the review test changes. 财测乙's row
            // has status 2/2.
            site.Execute("insert into BondWithdraw (id, userId, name, tel, totalBalance, amount, bankName, applyStatus, dealStatus, createTime) values " +
                "(@p0, @p1, '财测甲', '13911000001', 500, 500, '支付宝', 1, 1, '2031-03-01'), (uuid(), @p2, '财测乙', '13911000002', 300, 300, '微信', 2, 2, '2031-03-02')", B1, D1, D2);
            // Parameters are @p0=D1, @p1=D2, @p2=W1. The bargainType values 0, 2, 1 and 6 feed the
            // four totals of the bond ledger, for example income 500+200+99 = 799.
            site.Execute("insert into BargainLog (id, userId, bargainNo, bargainType, amount, status, remark, insertTime) values " +
                "(uuid(), @p0, 'CB-1', 0, 500, 0, '微信支付保证金', '2031-03-01'), (uuid(), @p2, 'CB-2', 2, 200, 0, '支付宝支付保证金', '2031-03-02'), " +
                "(uuid(), @p1, 'CB-3', 1, 300, 0, '退保证金至微信', '2031-03-03'), (uuid(), @p1, 'CB-4', 6, 99, 0, '微信支付入驻认证费', '2031-03-04')", D1, D2, W1);
            // Fills three withdrawal tables with two rows of the same shape. The second row
            // belongs to D2 only in Withdraw. In WorkerWithdraw both rows are W1's, and the second
            // one has status 3/1 instead of 2/2.
            foreach (var t in new[] { "Withdraw", "SFWithdraw", "WorkerWithdraw" })
            {
                string user = t == "WorkerWithdraw" ? W1 : D1;
                site.Execute("insert into [" + t + "] (id, userId, amount, totalBalance, bankName, bankNo, bankUser, applyStatus, dealStatus, createTime) values " +
                    "(uuid(), @p0, 100, 1000, '支付宝', 'zfb-1', '户甲', 1, 1, '2031-03-01'), (uuid(), @p1, 50, 500, '微信', 'wx-2', '户乙', @p2, @p3, '2031-03-02')",
                    user, t == "Withdraw" ? D2 : user, t == "WorkerWithdraw" ? 3 : 2, t == "WorkerWithdraw" ? 1 : 2);
            }
            site.Execute("insert into EndorserWithdraw (id, endorserId, amount, totalBalance, applyStatus, dealStatus, createTime) values " +
                "(uuid(), @p0, 30, 300, 1, 1, '2031-03-01'), (uuid(), @p0, 20, 270, 2, 2, '2031-03-02')", E1);
            // The brokerage and amount here drive the totals of the flow and withdrawal pages.
            // Driver rows give 20 and 10 in brokerage, and the worker row gives 8. The type 3 row
            // is the 50.00 withdrawal.
            site.Execute("insert into AccountLog (id, userId, parentName, fromUser, type, amount, brokerage, userType, orderNo, createTime) values " +
                "(uuid(), @p0, '财测甲', '微信支付', 1, 200, 20, 2, 'CW-1', '2031-03-01'), (uuid(), @p1, '财测乙', '线下', 2, 100, 10, 2, 'CW-2', '2031-03-02'), " +
                "(uuid(), @p1, '财测乙', '提现至微信', 3, 50, 0, 2, '', '2031-03-02 12:00'), (uuid(), @p2, '财测工', '微信支付', 1, 80, 8, 3, '', '2031-03-03')", D1, D2, W1);
            // The 2031-04-30 row lies outside the day range 05-01..05-02 used by the platform
            // report, so only the last two rows are summed there.
            site.Execute("insert into TotalIncomeAndPaymentDataDetail (yearDate, monthDate, dayDate, totalRevenueIncome, totalOrderNumber, totalEndorserPayment, totalDriverIncome) values " +
                "(2031, 4, 30, 10, 1, 1, 90), (2031, 5, 1, 20, 2, 2, 180), (2031, 5, 2, 30, 3, 3, 270)");
            // Types 1 and 2 are top-ups with a bonus (giveAmount). The type 3 row is a balance
            // payment for order CW-1.
            site.Execute("insert into UserShipperChargeLog (id, userId, orderNo, outTransNo, type, amount, giveAmount, createTime) values " +
                "(uuid(), @p0, '', 'SWX-1', 1, 100, 10, '2031-03-01'), (uuid(), @p0, '', 'SZF-2', 2, 200, 30, '2031-03-02'), (uuid(), @p0, 'CW-1', '', 3, 50, 0, '2031-03-03')", S1);
            // The tradeNo values share the prefix CWTEL so that one search key finds both rows.
            // Only the first one has status 1.
            site.Execute("insert into WorkerTelAccountLog (id, userId, orderNo, tradeNo, outTransNo, type, amount, status, createTime) values " +
                "(uuid(), @p0, 'CW-1', 'CWTEL1', 'WXT-9', 1, 5, 1, '2031-03-01'), (uuid(), @p0, '', 'CWTEL2', '', 2, 5, 0, '2031-03-02')", U1);
            // The first invoice lists two order numbers in one field, and the edit page turns them
            // into two flow links.
            site.Execute("insert into Invoice (id, userId, orderNo, title, type, category, amount, userAddress, status, createTime) values " +
                "(@p0, @p1, 'CW-1,CW-2', '财测公司', 1, '2', 300, '财城一路', 1, '2031-03-01'), (uuid(), @p1, 'CW-2', '财测个人', 2, '1', 100, '财二城二路', 1, '2031-03-02')", I1, S1);
        }

        /// <summary>
        /// Each call logs in a new client and opens the page by GET, so form state from an earlier
        /// test does not carry over.
        /// </summary>
        private AdminClient Page(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/" + page);
            return c;
        }

        /// <summary>The 财测 names in the list, in page order.</summary>
        private static string Names(AdminClient c)
        {
            // Only table cells whose whole text is 财测 plus one word character count. The names are
            // joined with commas, and the result is "" when none match.
            return string.Join(",", Regex.Matches(c.Html, "<td>(财测\\w)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private string Totals(AdminClient c, params string[] ids)
        {
            // Reads each label by id and joins the values with one space, so a single expected
            // string checks several totals in order.
            return string.Join(" ", ids.Select(c.Text));
        }

        [Fact]
        public void BondWithdrawalsByNameAndStatusWithTotalsExportAndReview()
        {
            // Rows are listed newest first, so 财测乙 (03-02) comes before 财测甲.
            var c = Page("Deposit_list.aspx");
            c.Post("txtKey", "财测", "ddlBondStatus", "-1", "btnSearch", "x");
            Assert.Equal("财测乙,财测甲", Names(c));
            // 800.00 equals both bond amounts, 500 + 300. 300.00 equals 财测乙's row alone.
            Assert.Equal("800.00 300.00", Totals(c, "totalIn", "totalOut"));
            // The refund button appears only once, on 财测甲's status 1 row.
            Assert.Single(Regex.Matches(c.Html, "同意并退款"));
            // Skip(1) drops the header row, and column 0 holds the name.
            Assert.Equal(new[] { "财测乙", "财测甲" }, Sheet(c.Download("txtKey", "财测", "ddlBondStatus", "-1", "btnExport", "x")).Skip(1).Select(r => r[0]));
            // With one row a page on screen, the export still holds every matching row.
            c.Post("txtPageNum", "1", "__EVENTTARGET", "txtPageNum");
            Assert.Equal("财测乙", Names(c));
            Assert.Equal(new[] { "财测乙", "财测甲" }, Sheet(c.Download("txtKey", "财测", "ddlBondStatus", "-1", "btnExport", "x")).Skip(1).Select(r => r[0]));
            c.Post("txtKey", "财测", "ddlBondStatus", "2", "btnSearch", "x");
            Assert.Equal("财测乙", Names(c));
            // Reviews B1 through the ajax handler with s=3 and a reason. The page is then loaded
            // again before searching for status 3.
            c.Get("/admin/ajax/admin_ajax.ashx?action=deposit_list&id=" + B1 + "&s=3&d=1&c=资料不符");
            c.Get("/admin/other/Deposit_list.aspx");
            c.Post("txtKey", "财测甲", "ddlBondStatus", "3", "btnSearch", "x");
            Assert.Equal("财测甲", Names(c));
            Assert.DoesNotContain("同意并退款", c.Html);
            // An end date that is not a date gives an empty list here, not an unfiltered one.
            c.Post("txtKey", "财测", "ddlBondStatus", "-1", "txtEnd", "不是日期", "btnSearch", "x");
            Assert.Equal("", Names(c));
        }

        [Fact]
        public void BondLedgerByNameAndPayTypeWithTheFourTotalsAndExports()
        {
            var c = Page("bondwithdrawliushui_list.aspx");
            c.Post("txtKey", "财测", "dllPayType", "-1", "dllActionType", "-1", "btnSearch", "x");
            // Order is newest first: CB-4 and CB-3 (乙), CB-2 (工), CB-1 (甲).
            Assert.Equal("财测乙,财测乙,财测工,财测甲", Names(c));
            // 799 = 500+200+99. The 700 leaves out the 99 certification fee, 300 is the refund,
            // and 499 = 799 − 300.
            Assert.Equal("799.00 700.00 300.00 499.00", Totals(c, "totalIn", "totalWithdraw", "totalOut", "leftWithdraw"));
            Assert.Contains("司机缴纳入驻认证费", c.Html);
            Assert.Contains("工人缴纳保证金", c.Html);
            var sheet = Sheet(c.Download("txtKey", "财测", "dllPayType", "-1", "dllActionType", "-1", "btnExport", "x"));
            // The sheet has five rows: a header plus the four ledger rows.
            Assert.Equal(5, sheet.Count);
            Assert.Contains(sheet, r => r[0] == "财测工" && r[2] == "工人缴纳保证金");
            c.Post("txtKey", "财测", "dllPayType", "1", "dllActionType", "-1", "btnSearch", "x");
            Assert.Equal("财测乙,财测乙,财测甲", Names(c));
            // Pay type 1 keeps the 微信 rows: 500+99 = 599 in, and 500 in bond payments.
            Assert.Equal("599.00 500.00", Totals(c, "totalIn", "totalWithdraw"));
            var all = Sheet(c.Download("txtKey", "财测", "dllPayType", "-1", "dllActionType", "6", "btnExportAll", "x"));
            // Action type 6 with btnExportAll keeps only the 99.00 certification fee row.
            Assert.Equal(new[] { "财测乙", "99.00", "司机缴纳入驻认证费" }, all[1].Take(3));
        }

        [Fact]
        public void WorkerWithdrawalsWithTheWorkersTotalsByName()
        {
            var c = Page("WorkerWithdraw_list.aspx");
            c.Post("txtKey", "财测工", "btnSearch", "x");
            Assert.Equal("财测工,财测工", Names(c));
            // 8.00 and 80.00 come from the worker's AccountLog row. 100.00 is the amount of the
            // worker's status 1/1 withdrawal.
            Assert.Equal("8.00 0 80.00 0 100.00", Totals(c, "totalBrokeage", "totalWithdraw", "totalAmount", "getWithdraw", "noGetWithdraw"));
            Assert.Contains("拒绝", c.Html);
            // Three rows: a header and the worker's two withdrawals.
            Assert.Equal(3, Sheet(c.Download("txtKey", "财测工", "btnExport", "x")).Count);
        }

        [Fact]
        public void EndorserWithdrawalsAndTheirExport()
        {
            var c = Page("endorserWithdraw_list.aspx");
            // The search is by phone number, and the start date 03-02 keeps only the 20.00
            // withdrawal.
            c.Post("txtKey", "13911000006", "txtStar", "2031-03-02", "btnSearch", "x");
            Assert.Equal("财测代", Names(c));
            Assert.Contains("已转账", c.Html);
            var rows = Sheet(c.Download("txtKey", "财测代", "txtStar", "", "btnExport", "x"));
            // With the start date cleared both rows come back, newest first. Column 5 holds the
            // amount.
            Assert.Equal(new[] { "20.00", "30.00" }, rows.Skip(1).Select(r => r[5]));
        }

        [Fact]
        public void PlatformReportsSumTheDaysAndMonthsOfTheRange()
        {
            var c = Page("PlatformIncomeAndPayment_list.aspx");
            c.Post("txtStar", "2031-05-01", "txtEnd", "2031-05-02", "btnSearch", "x");
            // 05-01 plus 05-02 gives revenue 20+30 = 50.00, orders 2+3 = 5 and endorser payments
            // 2+3 = 5.00.
            Assert.Equal(new[] { "50.00", "5", "5.00" }, Regex.Matches(c.Html, "<td>([^<]*)</td>").Cast<Match>().Take(3).Select(m => m.Groups[1].Value));
            Assert.Contains("平台损益明细", Sheet(c.Download("txtStar", "2031-05-01", "txtEnd", "2031-05-02", "btnExport", "x"))[0][0]);
            c = Page("fanancialsummary_list.aspx");
            c.Post("txtStar", "2031-04-01", "txtEnd", "2031-05-31", "btnSearch", "x");
            var cells = Regex.Matches(c.Html, "<td>\\s*([^<]*?)\\s*</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(new[] { "2031-5", "500.00", "50.00", "495.00" }, cells.Take(4));
            // The newest month comes first. 2031-4 starts at cell 13, after the 13 cells of the
            // 2031-5 row.
            Assert.Equal("2031-4", cells[13]);
            Assert.Contains(Sheet(c.Download("txtStar", "2031-04-01", "txtEnd", "2031-05-31", "btnExport", "x")), r => r.FirstOrDefault() == "2031-5" && r[1] == "500.00");
        }

        [Fact]
        public void AccountFlowByOrderNumberKeyAndTypeWithTotals()
        {
            // The no query string filters the flow by order number, so only 财测甲's CW-1 entry is
            // listed.
            var c = Page("liushui_list.aspx?no=CW-1");
            Assert.Contains(">财测甲</a>", c.Html);
            Assert.DoesNotContain("财测乙", c.Html);
            // The 10.00 discount comes from order CW-1, and 180.00 = 200 amount − 20 brokerage.
            Assert.Equal("20.00 0 200.00 10.00 司机金额：180.00", Totals(c, "totalBrokeage", "totalWithdraw", "totalAmount", "totalDisCountAmount", "lbamount"));
            Assert.Contains("WT-1", c.Html);
            c.Post("txtKey", "财测乙", "ddlType", "-1", "btnSearch", "x");
            // 财测乙 has 10 in brokerage and 100 in amount from CW-2, plus the 50 type 3 withdrawal.
            Assert.Equal("10.00 50.00 100.00", Totals(c, "totalBrokeage", "totalWithdraw", "totalAmount"));
            c.Post("txtKey", "财测乙", "ddlType", "3", "btnSearch", "x");
            Assert.Single(Regex.Matches(c.Html, "提现至微信"));
            c.Get("/admin/other/liushuifalse_list.aspx?no=CW-2");
            // 90.00 = 100 − 10 for order CW-2.
            Assert.Equal("10.00 100.00 司机金额：90.00", Totals(c, "totalBrokeage", "totalAmount", "lbamount"));
        }

        [Fact]
        public void AccountFlowByCityAndCarType()
        {
            var c = Page("liushui_list.aspx");
            // City 9301 is 财城, where only 财测甲 lives, so only the 200/20 entry counts.
            c.Post("txtKey", "财测", "ddlType", "-1", "isCheckArea", "on", "hfCity", "9301", "btnSearch", "x");
            Assert.Equal("20.00 200.00", Totals(c, "totalBrokeage", "totalAmount"));
            string sf = site.Scalar("select code from CarTypeDictionary where name='顺丰车' limit 1").ToString();
            c.Get("/admin/other/liushui_list.aspx");
            c.Post("txtKey", "财测", "ddlType", "-1", "ddlOpenCar", sf, "btnSearch", "x");
            Assert.Equal("20.00 200.00", Totals(c, "totalBrokeage", "totalAmount"));
            c.Get("/admin/other/liushui_list.aspx");
            // The car-type choice from the last search is still selected after a new GET of the
            // page.
            Assert.Contains("selected=\"selected\" value=\"" + sf + "\">顺丰车", c.Html);
        }

        [Fact]
        public void IncomeTrendSeriesByDayMonthAndYear()
        {
            var c = Page("qushi_charge.aspx");
            c.Post("dpTime", "1", "txtStar", "2031-03-01", "txtEnd", "2031-03-03", "btnSearch", "x");
            // 03-01 has the 200 online entry, 03-02 the 100 offline and 50 withdrawal entries, and
            // 03-03 the worker's 80.
            Assert.Contains("'日期': [\"03-01\",\"03-02\",\"03-03\"], '线上收入': [\"200.00\",\"0\",\"80.00\"], '线下收入': [\"0\",\"100.00\",\"0\"], '提现': [\"0\",\"50.00\",\"0\"], '平台': [\"200.00\",\"50.00\",\"80.00\"]", c.Html);
            c.Post("dpTime", "2", "txtStar", "2031-02-01", "txtEnd", "2031-03-31", "btnSearch", "x");
            Assert.Contains("'日期': [\"2031年02月\",\"2031年03月\"]", c.Html);
            Assert.Contains("'平台': [\"0.1\",\"330.00\"]", c.Html);
            c.Post("dpTime", "3", "txtStar", "2031-01-01", "txtEnd", "2031-12-31", "btnSearch", "x");
            // The year series adds both online entries: 200 + 80 = 280.00.
            Assert.Contains("'日期': [\"2031年\"], '线上收入': [\"280.00\"]", c.Html);
            c.Post("dpTime", "1", "txtStar", "2031-03-05", "txtEnd", "2031-03-01", "btnSearch", "x");
            // A start date after the end date gives empty series.
            Assert.Contains("'日期': [], '线上收入': []", c.Html);
            // a cleared or unreadable date falls back to the last seven days
            c.Post("dpTime", "1", "txtStar", "", "txtEnd", "", "btnSearch", "x");
            // The expected first label is computed from the test machine's clock, so the page must
            // use the same day.
            Assert.Contains("'日期': [\"" + System.DateTime.Now.AddDays(-7).ToString("MM-dd") + "\",", c.Html);
            // An unreadable start date with the year series also starts seven days back, which
            // shows as the year of that day.
            c.Post("dpTime", "3", "txtStar", "不是日期", "txtEnd", "", "btnSearch", "x");
            Assert.Contains("'日期': [\"" + System.DateTime.Now.AddDays(-7).ToString("yyyy年") + "\"", c.Html);
        }

        [Fact]
        public void DriverWithdrawalsByNameAndBankWithTotalsExportAndPages()
        {
            var c = Page("withdraw_list.aspx");
            c.Post("txtKey", "财测", "ddlbankName", "0", "btnSearch", "x");
            Assert.Equal("财测乙,财测甲", Names(c));
            // 38.00 adds every seeded brokerage (20+10+8), and 300.00 the two driver amounts.
            // 50.00 and 100.00 split the driver withdrawals by status.
            Assert.Equal("38.00 50.00 300.00 50.00 100.00", Totals(c, "totalBrokeage", "totalWithdraw", "totalAmount", "getWithdraw", "noGetWithdraw"));
            // Only the status 1/1 row, 100.00, offers the transfer button.
            Assert.Single(Regex.Matches(c.Html, "同意并转账"));
            Assert.Equal(3, Sheet(c.Download("txtKey", "财测", "ddlbankName", "0", "btnExport", "x")).Count);
            // The end date counts its whole day, in the export as in the list.
            Assert.Equal(3, Sheet(c.Download("txtKey", "财测", "ddlbankName", "0", "txtEnd", "2031-03-02", "btnExport", "x")).Count);
            // The 微信 bank filter keeps only 财测乙's row.
            c.Post("txtKey", "财测", "ddlbankName", "微信", "btnSearch", "x");
            Assert.Equal("财测乙", Names(c));
            c.Post("txtKey", "财测", "ddlbankName", "0", "btnSearch", "x");
            // Sets one row per page, so the first page shows only the newest row.
            c.Post("txtPageNum", "1", "__EVENTTARGET", "txtPageNum");
            Assert.Equal("财测乙", Names(c));
            // The page query string moves to the second row, 财测甲's.
            c.Get("/admin/other/withdraw_list.aspx?page=2");
            Assert.Equal("财测甲", Names(c));
        }

        [Fact]
        public void SfWithdrawalsWithTheTotalsOfTheSfCarType()
        {
            var c = Page("sfwithdraw_list.aspx");
            c.Post("txtKey", "财测甲", "btnSearch", "x");
            // Both seeded SFWithdraw rows are 财测甲's. The totals match 财测甲's CW-1 flow entry.
            Assert.Equal("财测甲,财测甲", Names(c));
            Assert.Equal("20.00 0 200.00", Totals(c, "totalBrokeage", "totalWithdraw", "totalAmount"));
            Assert.Equal(3, Sheet(c.Download("txtKey", "财测甲", "btnExport", "x")).Count);
        }

        [Fact]
        public void ShipperTopUpsAndBalancePaymentsWithTotals()
        {
            var c = Page("shipperChargeList.aspx");
            c.Post("txtKey", "13911000004", "ddlType", "-1", "btnSearch", "x");
            // 300 = 100+200 in top-ups, 40 = 10+30 in bonus, and 50 is the balance payment.
            Assert.Equal("300.00 40.00 50.00", Totals(c, "totalAmount", "totalDisCountAmount", "totalWithdraw"));
            // Exactly two 财测货 matches, one for each top-up row.
            Assert.Equal(2, Regex.Matches(c.Html, "财测货").Count);
            c.Post("txtKey", "13911000004", "ddlType", "2", "btnSearch", "x");
            // Type 2 keeps only the 200/30 top-up with out number SZF-2.
            Assert.Equal("200.00 30.00", Totals(c, "totalAmount", "totalDisCountAmount"));
            Assert.Contains("SZF-2", c.Html);
            Assert.DoesNotContain("SWX-1", c.Html);
            c = Page("shipperChargePayList.aspx?no=CW-1");
            // The balance-payment list for CW-1 shows one row, with the order's transNo WT-1.
            Assert.Single(Regex.Matches(c.Html, "财测货"));
            Assert.Contains("WT-1", c.Html);
        }

        [Fact]
        public void WorkerPhoneVipPurchasesByKeyTypeDatesAndCity()
        {
            var c = Page("workerTelVipAccountlogList.aspx");
            c.Post("txtKey", "CWTEL", "ddlType", "-1", "btnSearch", "x");
            Assert.Equal(2, Regex.Matches(c.Html, "财测聘").Count);
            // Rows link to the edit page of the seeded Usertbl user.
            Assert.Contains("usertbl_edit.aspx?id=" + U1, c.Html);
            c.Post("txtKey", "CWTEL", "ddlType", "2", "btnSearch", "x");
            Assert.Contains("CWTEL2", c.Html);
            Assert.DoesNotContain("CWTEL1", c.Html);
            // A one-day range of 03-01 keeps the paid CWTEL1 row and drops CWTEL2.
            c.Post("txtKey", "CWTEL", "ddlType", "-1", "txtStar", "2031-03-01", "txtEnd", "2031-03-01", "btnSearch", "x");
            Assert.Contains("已支付", c.Html);
            Assert.DoesNotContain("CWTEL2", c.Html);
            // The user's city is 财城, so the city 财二城 leaves no CWTEL row. The cleared dates are
            // sent so the earlier range does not apply.
            c.Post("txtKey", "CWTEL", "ddlType", "-1", "txtStar", "", "txtEnd", "", "txtOpenCity", "财二城", "btnSearch", "x");
            Assert.DoesNotMatch("CWTEL\\d", c.Html);
            c.Post("txtKey", "CWTEL", "ddlType", "-1", "txtOpenCity", "财城", "btnSearch", "x");
            Assert.Contains("CWTEL2", c.Html);
        }

        [Fact]
        public void InvoicesSearchTotalExportAndTitleEdit()
        {
            var c = Page("invoice_list.aspx");
            c.Post("txtKey", "财测", "btnSearch", "x");
            // 400.00 is both invoices: 300 + 100.
            Assert.Equal("400.00", c.Text("totalAmount"));
            c.Post("txtKey", "财测", "isCheckArea", "on", "hfCity", "9301", "btnSearch", "x");
            Assert.Equal("300.00", c.Text("totalAmount"));
            Assert.Contains("userId=" + S1, c.Html);
            // The export under the same city filter is read as titles in column 0 and lists both
            // invoices.
            var titles = Sheet(c.Download("txtKey", "财测", "isCheckArea", "on", "hfCity", "9301", "btnExport", "x")).Select(r => r[0]).ToList();
            Assert.Contains("财测公司", titles);
            Assert.Contains("财测个人", titles);
            c.Get("/admin/other/invoice_edit.aspx?id=" + I1);
            // The order field 'CW-1,CW-2' produces one flow link for each order.
            Assert.Contains("liushui_list.aspx?no=CW-1", c.Html);
            Assert.Contains("liushui_list.aspx?no=CW-2", c.Html);
            c.Post("txtname", "财测新抬头", "txtcode", "TAX-9", "hfId", I1, "btnSubmit", "x");
            // Reads the stored title and tax code back from the database, joined by a space, to
            // confirm the edit was saved.
            Assert.Equal("财测新抬头 TAX-9", site.Scalar("select concat_ws(' ', title, taxCode) from Invoice where id=@p0", I1));
        }
    }
}
