/*
 * Checks the statistics and map pages under admin/other against a fixed April 2029 data set in two
 * test cities. The constructor seeds orders, order points, users, membership payments and
 * dictionary rows once per run. Order writes one order row, and Page logs in and opens a page.
 * Range, Count and the Find helpers post a search and pull out the JavaScript data the page
 * writes. The expected numbers are worked from the seed, so changing one seed row changes several
 * tests.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The statistics and map pages of other/, over orders and users of April 2029 in the cities 十三甲市 and 十三乙市.</summary>
    [Collection("site")]
    public class StatisticsTests
    {
        /// <summary>
        /// The two cities that every seeded order, area and located driver uses.
        /// </summary>
        private const string A = "十三甲市", B = "十三乙市";
        /// <summary>
        /// Shared across the per-test instances so the seed is written once; without it the daily
        /// counts below would double.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public StatisticsTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            // Car type codes 131 and 132 are the values that orders use in grType and drivers in
            // carType.
            site.Execute("insert into CarTypeDictionary (id, code, name, status) values (uuid(), 131, '十三面包', 1), (uuid(), 132, '十三厢货', 1)");
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 913001, @p0, 1), (uuid(), 913002, @p1, 1)", A, B);
            // S1 and S2 are created in 十三甲市 on 04-01 at 9:10 and 15:00, S3 and S4 in 十三乙市 on 04-02
            // and 04-03. Only S1 and S4 have a finish time, S3 has no snap time, and S3 is the
            // only order with cancelStatus 1.
            Order("S1", "2029-04-01 09:10", 11000, 0, 100m, "2029-04-01 12:00", "2029-04-01 09:20", A, 131, 2, 1);
            Order("S2", "2029-04-01 15:00", 20000, 0, 50.5m, null, "2029-04-01 15:40", A, 132, 3, 2);
            Order("S3", "2029-04-02 10:00", 10000, 1, 80m, null, null, B, 131, 2, 1);
            Order("S4", "2029-04-03 10:00", 20800, 0, 200m, "2029-04-04 08:00", "2029-04-03 10:05", B, 131, 2, 2);
            // S4 becomes the only evaluated order.
            site.Execute("update [Order] set evaluateID=uuid() where orderNo='S4'");
            // Type 1 items are start points and type 3 items end points. S1 and S2 share the start
            // point 121.4/31.2.
            site.Execute("insert into OrderItem (id, orderNo, type, lat, lng) values (uuid(), 'S1', 1, 31.2, 121.4), (uuid(), 'S1', 3, 31.3, 121.5), (uuid(), 'S2', 1, 31.2, 121.4), " +
                "(uuid(), 'S2', 3, 31.1, 121.6), (uuid(), 'S3', 1, 22.5, 114.0), (uuid(), 'S4', 3, 22.6, 114.1)");
            // Shippers register on 04-01 and 04-02. Drivers s13a and s13b register on 04-01 at 9
            // and 10 from terminal 2, and s13c on 04-02 at 10 from terminal 3. The one worker
            // registers on 04-02.
            site.Execute("insert into UserShipper (id, name, terminalType, createTime) values (uuid(), '十三货甲', 2, '2029-04-01 08:00'), (uuid(), '十三货乙', 3, '2029-04-02 08:00')");
            site.Execute("insert into UserBusiness (id, name, city, carType, terminalType, createTime) values ('s13a', '十三司甲', @p0, 131, 2, '2029-04-01 09:00'), " +
                "('s13b', '十三司乙', @p0, 132, 2, '2029-04-01 10:00'), ('s13c', '十三司丙', @p1, 131, 3, '2029-04-02 10:00')", A, B);
            site.Execute("insert into DriverPoint (id, userId, city, lng, lat) values (uuid(), 's13a', @p0, 121.45, 31.22), (uuid(), 's13b', @p0, 121.5, 31.25), (uuid(), 's13c', @p1, 114.05, 22.55)", A, B);
            site.Execute("insert into UserWorker (id, name, createTime) values (uuid(), '十三工甲', '2029-04-02 11:00')");
            // One worker membership of 30 falls on 04-01, and two snap-buy packages adding to
            // 20.00 fall on 04-02.
            site.Execute("insert into WorkerVIPAccountLog (id, amount, createTime) values (uuid(), 30, '2029-04-01 10:00')");
            site.Execute("insert into UserVIPSnapBuyLog (id, amount, createTime) values (uuid(), 12.5, '2029-04-02 10:00'), (uuid(), 7.5, '2029-04-02 11:00')");
            site.Execute("insert into OrderDictionary (id, type, value) values (uuid(), 1, '十三取消'), (uuid(), 2, '十三好评')");
            // One cancel reason (type 1) on 04-02 and two evaluation reasons (type 2) on 04-01 and
            // 04-04, three rows in all.
            site.Execute("insert into OrderInfoAnalysis (id, orderNo, type, insertTime) values (uuid(), 'S3', 1, '2029-04-02 10:30'), (uuid(), 'S1', 2, '2029-04-01 13:00'), (uuid(), 'S4', 2, '2029-04-04 09:00')");
        }

        private void Order(string no, string created, int status, int cancel, decimal amount, string finished, string snapped, string area, int car, int terminal, int book)
        {
            site.Execute("insert into [Order] (id, orderNo, createTime, status, cancelStatus, totalAmount, finishTime, snapTime, areaName, grType, TerminalType, bookType, OrderTypes) " +
                "values (uuid(), @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, 1)", no, created, status, cancel, amount, finished, snapped, area, car, terminal, book);
        }

        /// <summary>
        /// Logs in a new client for each call and fails on an ASP.NET error page before any data is
        /// checked.
        /// </summary>
        private AdminClient Page(string page)
        {
            var c = site.Client().Login();
            c.Get("/admin/other/" + page + ".aspx");
            Assert.DoesNotContain("Server Error", c.Html);
            return c;
        }

        private static string Find(AdminClient c, string pattern)
        {
            return Regex.Match(c.Html, pattern).Groups[1].Value;
        }

        /// <summary>The day list and one series of a daily statistics page.</summary>
        private static string Days(AdminClient c) => Find(c, "dayTable\\(\"days\", \\[([^\\]]*)\\]");
        /// <summary>
        /// Both helpers capture the text between a JavaScript array's brackets, for example 2,1,1,0
        /// from ["下单数", [2,1,1,0]].
        /// </summary>
        private static string Series(AdminClient c, string name) => Find(c, "\\[\"" + name + "\", \\[([^\\]]*)\\]");

        private static AdminClient Range(AdminClient c, string star, string end)
        {
            // Posts the start and end dates through the order search button that the daily report
            // pages share.
            c.Post("txtOrderStar", star, "txtOrderEnd", end, "btnOrderSearch", "查询");
            return c;
        }

        [Fact]
        public void OrderReportCountsOrdersAndFinishedOrdersPerDay()
        {
            var c = Range(Page("dataSmsReport_list"), "2029-04-01", "2029-04-05");
            // 04-05 is in the range but has no order and no finish, so the list stops at 04-04,
            // the day S4 finished.
            Assert.Equal("'2029-04-01','2029-04-02','2029-04-03','2029-04-04'", Days(c));
            // Orders count by creation day: S1 and S2 on 04-01, S3 on 04-02 and S4 on 04-03.
            // Finished orders count by finish day: S1 on 04-01 and S4 on 04-04.
            Assert.Equal("2,1,1,0", Series(c, "下单数"));
            Assert.Equal("1,0,0,1", Series(c, "完成数"));
            // The summary counts whole tables, so its expected numbers are read from the database.
            Assert.Contains("订单总数：" + site.Scalar("select count(*) from [Order]") + " 工人数：" + site.Scalar("select count(*) from UserWorker"), c.Html);
        }

        [Fact]
        public void AmountReportSumsMembershipsAndOrderAmountsPerDay()
        {
            var c = Range(Page("dataSmsReportAmount_list"), "2029-04-01", "2029-04-04");
            Assert.Equal("'2029-04-01','2029-04-02','2029-04-03','2029-04-04'", Days(c));
            // 30.00 is the worker membership of 04-01, and 20.00 is the two snap-buy packages of
            // 04-02 (12.5 + 7.5).
            Assert.Equal("30.00,0,0,0", Series(c, "工人包月会员"));
            Assert.Equal("0,20.00,0,0", Series(c, "司机抢单包"));
            // Order amounts go by creation day: 100 + 50.5 = 150.50 on 04-01, 80 on 04-02 and 200
            // on 04-03. Finished amounts go by finish day: S1's 100 and S4's 200.
            Assert.Equal("150.50,80.00,200.00,0", Series(c, "订单金额"));
            Assert.Equal("100.00,0,0,200.00", Series(c, "完成订单金额"));
        }

        [Fact]
        public void RegistrationReportCountsUsersPerDay()
        {
            var c = Range(Page("dataSmsReportReg_list"), "2029-04-01", "2029-04-02");
            Assert.Equal("'2029-04-01','2029-04-02'", Days(c));
            // Drivers are s13a and s13b on 04-01 and s13c on 04-02, and shippers come one per day.
            // The worker membership of 04-01 is the one opened membership.
            Assert.Equal("0,1", Series(c, "工人注册"));
            Assert.Equal("1,0", Series(c, "工人开通会员"));
            Assert.Equal("2,1", Series(c, "司机注册"));
            Assert.Equal("1,1", Series(c, "货主注册"));
        }

        [Fact]
        public void DailyReportsKeepTheRangeAndListOnlyDaysWithData()
        {
            // An end before the start gives no days at all.
            var c = Range(Page("dataSmsReport_list"), "2029-04-05", "2029-04-01");
            Assert.Equal("", Days(c));
            // An unreadable start does not empty the list: it must still end with 04-01 and 04-02,
            // though other days may come before them.
            Range(c, "不是日期", "2029-04-02");
            Assert.EndsWith("'2029-04-01','2029-04-02'", Days(c));
            Range(c, "2029-04-02", "2029-04-03");
            // A plain GET after the search shows the last valid range again.
            c.Get("/admin/other/dataSmsReport_list.aspx");
            Assert.Equal("'2029-04-02','2029-04-03'", Days(c));
        }

        [Theory]
        [InlineData("endpointvisualization", A, "131", "{\"lng\":121.500000,\"lat\":31.300000,\"count\":1}", B, "{\"lng\":114.100000,\"lat\":22.600000,\"count\":1}")]
        [InlineData("visualizationofstartingpoint", A, "132", "{\"lng\":121.400000,\"lat\":31.200000,\"count\":1}", B, "{\"lng\":114.000000,\"lat\":22.500000,\"count\":1}")]
        public void MapsWriteTheOrderPointsOfTheChosenCarTypeAndCity(string page, string city, string car, string point, string other, string otherPoint)
        {
            // Before any search, the page holds points from both cities.
            var c = Page(page);
            Assert.Contains(otherPoint, c.Html);
            c.Post("ddlOpenCar", car, "ddlOpenCity", city, "btnSearch", "查询");
            // 十三甲市 with the given car type matches one order. For end points, S1 (131) ends at
            // 121.5/31.3; for start points, S2 (132) starts at 121.4/31.2. Coordinates are written
            // with six decimals.
            Assert.Equal("[" + point + "]", Find(c, "pointTable\\(\"points\", (.*)\\);"));
            c.Post("ddlOpenCar", "132", "ddlOpenCity", other, "btnSearch", "查询");
            // 十三乙市 has only 131 orders, so car type 132 there gives an empty array.
            Assert.Equal("[]", Find(c, "pointTable\\(\"points\", (.*)\\);"));
        }

        [Fact]
        public void StartMapGroupsOrdersAtTheSamePoint()
        {
            // S1 and S2 start at the same point, so the unfiltered start map shows that point once
            // with count 2.
            Assert.Contains("{\"lng\":121.400000,\"lat\":31.200000,\"count\":2}", Page("visualizationofstartingpoint").Html);
        }

        [Fact]
        public void DriverMapFiltersByCityAndCarTypeAndKeepsEachSearchAnHour()
        {
            var c = Page("visualmapdriverdistribution_list");
            // -1 means every car type, so both drivers located in 十三甲市 appear, each with count 0.
            c.Post("ddlOpenCar", "-1", "ddlOpenCity", A, "btnSearch", "查询");
            Assert.Equal("[{\"lng\":121.450000,\"lat\":31.220000,\"count\":0},{\"lng\":121.500000,\"lat\":31.250000,\"count\":0}]", Find(c, "pointTable\\(\"points\", (.*)\\);"));
            site.Execute("insert into UserBusiness (id, name, city, carType) values ('s13d', '十三司丁', @p0, 131)", A);
            site.Execute("insert into DriverPoint (id, userId, city, lng, lat) values (uuid(), 's13d', @p0, 121.6, 31.3)", A);
            // Repeating the same search does not show the driver just added: the earlier answer
            // for this city and car type is used again.
            c.Post("ddlOpenCar", "-1", "ddlOpenCity", A, "btnSearch", "查询");
            Assert.DoesNotContain("121.600000", c.Html);
            // A different car type is a new search. It sees s13d and leaves out s13b, whose type
            // is 132.
            c.Post("ddlOpenCar", "131", "ddlOpenCity", A, "btnSearch", "查询");
            Assert.Equal("[{\"lng\":121.450000,\"lat\":31.220000,\"count\":0},{\"lng\":121.600000,\"lat\":31.300000,\"count\":0}]", Find(c, "pointTable\\(\"points\", (.*)\\);"));
        }

        [Fact]
        public void DictionaryStatisticsCountOrdersAndReasonsPerDay()
        {
            var c = Page("orderDictionaryInfo_Statistics");
            // Totals follow creation days. The cancelled S3 falls on 04-02 and the evaluated S4 on
            // 04-03, and the days are labelled MM-dd.
            c.Post("dpTime", "1", "txtStar", "2029-04-01", "txtEnd", "2029-04-04", "btnSearch", "查询");
            Assert.Contains("var days = [\"04-01\",\"04-02\",\"04-03\",\"04-04\"]", c.Html);
            Assert.Contains("[\"总数\", n([\"2\",\"1\",\"1\",\"0\"])]", c.Html);
            Assert.Contains("[\"已取消\", n([\"0\",\"1\",\"0\",\"0\"])], [\"已评价\", n([\"0\",\"0\",\"1\",\"0\"])]", c.Html);
            Assert.Contains("\"十三取消\"", c.Html);
            // Reasons count by their insertTime: one cancel reason on 04-02 and evaluation reasons
            // on 04-01 and 04-04. 共 3 条 is the three reason rows.
            Assert.Contains("[[\"取消原因\", n([\"0\",\"1\",\"0\",\"0\"])], [\"评价原因\", n([\"1\",\"0\",\"0\",\"1\"])]]", c.Html);
            Assert.Contains("共 3 条", c.Html);
            // An unreadable end date gives an empty day list.
            c.Post("dpTime", "1", "txtStar", "2029-04-01", "txtEnd", "四月", "btnSearch", "查询");
            Assert.Contains("var days = [],", c.Html);
        }

        [Fact]
        public void OrderAndUserReportCountsPerHourAndRanksDriverCities()
        {
            var c = Page("orderanduserreport_list");
            // The order search covers 04-01 only. The registration search covers user type 2 over
            // 04-01 to 04-02, split by terminal type.
            c.Post("txtOrderStar", "2029-04-01", "txtOrderEnd", "2029-04-01", "ddlUserType", "2", "txtStar", "2029-04-01", "txtEnd", "2029-04-02", "btnSearch", "查询");
            string orders = Find(c, "table\\(\"hours\", [^\\]]*\\], (\\[.*?\\])\\.map"), finished = Find(c, "var fin = (\\[.*?\\]),"),
                android = Find(c, "table\\(\"regs\", [^\\]]*\\], (\\[.*?\\])\\.map"), ios = Find(c, "ios = (\\[.*?\\]);");
            // S1 at hour 9 and S2 at hour 15 make exactly two hours with one order each.
            Assert.Equal(2, Regex.Matches(orders, "\"orderCount\":1").Count);
            Assert.Contains("{\"hour\":9,\"orderCount\":1},{\"hour\":10,\"orderCount\":0}", orders);
            Assert.Contains("{\"hour\":15,\"orderCount\":1}", orders);
            Assert.Contains("{\"hour\":9,\"orderCount\":1},{\"hour\":10,\"orderCount\":0}", finished);
            // The terminal 2 drivers registered at 9 and 10 on 04-01, and the terminal 3 driver at
            // 10 on 04-02. The hours add up across the days of the range.
            Assert.Contains("{\"hour\":9,\"orderCount\":1},{\"hour\":10,\"orderCount\":1},{\"hour\":11", android);
            Assert.Contains("{\"hour\":9,\"orderCount\":0},{\"hour\":10,\"orderCount\":1},{\"hour\":11", ios);

            // The city with most drivers has no vans (car type 1): its van count is 0, not the next city's.
            site.Execute("insert into UserBusiness (id, city, carType) select uuid(), '十三丙市', 2 + seq % 2 from seq_1_to_40");
            // The rows are removed in finally, so the driver counts that other tests see stay as
            // seeded even when an assertion fails.
            try
            {
                c.Get("/admin/other/orderanduserreport_list.aspx");
                Assert.Contains("var mb = [\"0\",", c.Html);
                Assert.Contains("jb = [\"20\",", c.Html);
                Assert.Contains("xh = [\"20\",", c.Html);
                // 十三丙市 ranks first with 40 drivers, so the first entries of the mb, jb and xh
                // arrays belong to it.
                Assert.Contains("[\"城市\", \"司机数\", \"面包\", \"金杯\", \"厢货\"], [{\"city\":\"十三丙市\",\"driverCount\":40}", c.Html);
            }
            finally
            {
                site.Execute("delete from UserBusiness where city='十三丙市'");
            }
        }

        [Fact]
        public void AverageResponseTimeIsInMinutesPerDay()
        {
            var c = Page("orderavgresponsetime");
            c.Post("txtStar", "2029-04-01", "txtEnd", "2029-04-03", "btnSearch", "查询");
            // serial counts orders per creation day. avg is snapTime minus createTime in minutes:
            // (10 + 40) / 2 = 25.0 on 04-01 and 5.0 on 04-03. 04-02 is absent because S3 has no
            // snap time.
            Assert.Contains("var serial = {\"2029-04-01\":2,\"2029-04-02\":1,\"2029-04-03\":1}, avg = {\"2029-04-01\":25.0,\"2029-04-03\":5.0}", c.Html);
        }

        /// <summary>
        /// Posts one combination of time, status, booking type, car and city filters and returns
        /// the sumCount text.
        /// </summary>
        private static string Count(AdminClient c, string time, string span, string status, string book, string car, string city)
        {
            c.Post("ddlTime", time, "txtTimeSpan", span, "questionStatus", status, "ddlOrderType", book, "ddlCar", car, "ddlCity", city, "btnSubmit", "统计");
            return c.Text("sumCount");
        }

        [Fact]
        public void DistinctOrderDataCountsTheOrdersOfACity()
        {
            var c = Page("orderdistinctdata_list");
            // Without a search, the count covers the whole order table.
            Assert.Equal(site.Scalar("select count(*) from [Order]").ToString(), c.Text("sumCount"));
            Assert.Equal("2", Count(c, "-1", "", "-1", "-1", "-1", A));
            // the saved search is restored when the page is opened again
            c.Get("/admin/other/orderdistinctdata_list.aspx");
            Assert.Equal("2", c.Text("sumCount"));
        }

        [Fact]
        public void DistinctOrderDataFiltersByTimeStatusTypeAndCar()
        {
            var c = Page("orderdistinctdata_list");
            // ddlTime 1 with a year-month counts all four April orders, and ddlTime 2 with a date
            // counts S1 and S2. An unreadable date counts nothing.
            Assert.Equal("4", Count(c, "1", "2029-04", "-1", "-1", "-1", "请选择"));
            Assert.Equal("2", Count(c, "2", "2029-04-01", "-1", "-1", "-1", "请选择"));
            Assert.Equal("0", Count(c, "2", "四月一日", "-1", "-1", "-1", "请选择"));
            // Year 2029 in 十三乙市 matches both S3 and S4, then 0, 1 and 1 orders for questionStatus
            // 0, 1 and 2.
            Assert.Equal("2 0 1 1", string.Join(" ", Count(c, "0", "2029", "-1", "-1", "-1", B), Count(c, "0", "2029", "0", "-1", "-1", B),
                Count(c, "0", "2029", "1", "-1", "-1", B), Count(c, "0", "2029", "2", "-1", "-1", B)));
            // bookType 2 with car 131 in 十三乙市 matches S4, and car 132 in any city matches only S2.
            Assert.Equal("1 1", Count(c, "-1", "", "-1", "2", "131", B) + " " + Count(c, "-1", "", "-1", "-1", "132", "请选择"));
        }
    }
}
