/*
 * Drives admin pages of the running site through a logged-in client, seeds rows directly with the
 * fixture's Execute, and reads results back with Scalar, checking what each page renders, saves or
 * exports. Q turns any scalar into text so counts and ids compare as strings. Province gives each
 * call fresh City ids above the current maximum. Text flattens an exported sheet into
 * newline-separated rows of pipe-joined cells, so one row can be matched as a substring. Each test
 * uses its own names and ids so tests sharing one database don't see each other's rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>Slips on the manager, settings, types, finance, member and user pages.</summary>
    [Collection("site")]
    public class SlipTests
    {
        /// <summary>
        /// Shared fixture of the "site" collection, handed in by xUnit through the constructor.
        /// </summary>
        private readonly SiteFixture site;

        public SlipTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Convert.ToString makes a count of 1 into "1", so results can be joined and compared as
        /// text.
        /// </summary>
        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>A new province with two cities (ids after the highest City id); returns the province's and the cities' ids.</summary>
        private long[] Province(string name)
        {
            // Needs at least one City row: with an empty table max(id) is NULL and the conversion
            // throws. Example: if the highest id is 500, the province gets 501 and its cities 502
            // and 503.
            long p = Convert.ToInt64(site.Scalar("select max(id) from City")) + 1;
            // The province is level 1 with pid 0; both cities are level 2 with pid pointing at it,
            // and their names extend the province's name.
            site.Execute("insert into City (id, name, pid, level) values (@p0, @p1, 0, 1), (@p0 + 1, concat(@p1, '甲市'), @p0, 2), (@p0 + 2, concat(@p1, '乙市'), @p0, 2)", p, name);
            return new[] { p, p + 1, p + 2 };
        }

        /// <summary>
        /// Cells are joined with "|" and rows with "\n", so a row of cells A, B, C reads "A|B|C".
        /// </summary>
        private static string Text(byte[] xls)
        {
            return string.Join("\n", Xls.Sheet(xls).Select(r => string.Join("|", r)));
        }

        [Fact]
        public void ManagerConnRemovesTwoNeighbouringSelectedAddresses()
        {
            var c = site.Client().Login();
            c.Get("/admin/manager/manager_conn.aspx");
            // Each address is added with its own postback so the list box ends up holding three
            // entries.
            foreach (string ip in new[] { "10.28.0.1", "10.28.0.2", "10.28.0.3" })
            {
                c.Post("iptb", ip, "Button1", "x");
            }
            // Hidden fields such as the view state are scraped and HTML-decoded so the hand-built
            // postback is accepted. __EVENTTARGET is dropped because it is set again below.
            var form = Regex.Matches(c.Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value))).Where(kv => kv.Key != "__EVENTTARGET").ToList();
            // Two iplxb pairs stand for two selected list items, which the simple Post helper
            // can't express. Splitting on '=' works only because none of these values holds '='.
            form.AddRange(new[] { "__EVENTTARGET=LinkButton1", "iplxb=10.28.0.1", "iplxb=10.28.0.2" }.Select(f => new KeyValuePair<string, string>(f.Split('=')[0], f.Split('=')[1])));
            // A list of pairs is used because FormUrlEncodedContent keeps repeated keys, which a
            // dictionary would merge.
            c.PostTo(c.Url, new FormUrlEncodedContent(form));
            Assert.DoesNotContain(">10.28.0.1<", c.Html);
            Assert.DoesNotContain(">10.28.0.2<", c.Html);
            Assert.Contains(">10.28.0.3<", c.Html);
        }

        [Fact]
        public void CityPagesSaveThePricingRuleArticleAndAProvincesPushTurnsUnderEachCity()
        {
            var c = site.Client().Login();
            long city = Province("廿八编")[1];
            c.Get("/admin/settings/area_edit.aspx");
            // An empty Guid in hfId makes the save create a new Area row for the city.
            c.Post("status", "rbQiyong", "hfId", Guid.Empty.ToString(), "hfCity", city.ToString(), "cbShipper", "on", "txtContent", "廿八规则", "btnSubmit", "x");
            Assert.Contains("修改信息成功！", c.Html);
            // In look mode the saved article text is shown, but the submit button is not.
            c.Get("/admin/settings/area_edit.aspx?action=look&id=" + Q("select id from Area where cityId=@p0", city));
            Assert.Contains("廿八规则", c.Html);
            Assert.DoesNotContain("btnSubmit", c.Html);
            // Each entry is "page:table", the list page and the table its save fills.
            foreach (var page in new[] { "area_settings:PushAreaLeavelSetting", "areaWorker_settings:WorkerPushAreaLeavelSetting" })
            {
                // The page string's length gives each loop pass a distinct province name.
                long[] ids = Province("廿八" + page.Length);
                c.Get("/admin/settings/" + page.Split(':')[0] + ".aspx");
                // hfCity carries the province id, and the level fields are echoed back from the
                // loaded page.
                c.Post("hfId", "0000", "hfCity", ids[0].ToString(), "cbDriver", "on", "txtContent", "x", "btnSubmit", "x", "HidFiveLevel", c.Value("HidFiveLevel"),
                    "HidFourLevel", c.Value("HidFourLevel"), "HidThreeLevel", c.Value("HidThreeLevel"), "HidTwoLevel", c.Value("HidTwoLevel"));
                foreach (long id in ids)
                {
                    // The province itself gets nothing, and each of its cities gets one article at
                    // location 2 plus four rows in the table. For ids {p, p+1, p+2} the expected
                    // strings are "0 0", "1 4", "1 4".
                    Assert.Equal(id == ids[0] ? "0 0" : "1 4", Q("select count(*) from Article where [key]=@p0 and location='2'", id.ToString()) + " " +
                        Q("select count(*) from " + page.Split(':')[1] + " where areaId=@p0", id.ToString()));
                }
            }
        }

        [Fact]
        public void EditPagesPreselectThePackagesTargetAndTheCapacitysCarTypeAndShowLength()
        {
            string package = Guid.NewGuid().ToString(), capacity = Guid.NewGuid().ToString();
            site.Execute("insert into Package (id, name, areas, TargetPeople) values (@p0, '廿八套餐', '', 2)", package);
            // The new code is one above the highest existing code, or 1 when the table is empty,
            // through coalesce.
            site.Execute("insert into CarTypeDictionary (id, code, name, status) select uuid(), coalesce(max(code), 0) + 1, '廿八车', 1 from CarTypeDictionary");
            string code = Q("select code from CarTypeDictionary where name='廿八车'");
            // The capacity row refers to the car type just made through its code.
            site.Execute("insert into CarTypeCapitity (id, name, code, capacity, length, size, height, CanServicesMinPeopleCount) values (@p0, '廿八容量', @p1, '2', '4', '2', '2', 1)", capacity, code);
            var c = site.Client().Login();
            c.Get("/admin/settings/package_edit.aspx?action=edit&id=" + package);
            Assert.Contains("selected=\"selected\" value=\"2\">企业", c.Html);
            c.Get("/admin/other/carTypeCapatity_edit.aspx?id=" + capacity);
            Assert.Contains("selected=\"selected\" value=\"" + code + "\">廿八车", c.Html);
            Assert.Contains("selected=\"selected\" value=\"1\">是", c.Html);
        }

        [Fact]
        public void ExportsCoverTheListsDaysAndNameTheWorkerAndThePackagePageSizeIsKept()
        {
            // Only the first of the two days falls in the exported range, so the platform cut
            // reads 7.00, not 107.00.
            site.Execute("insert into TotalIncomeAndPaymentDataDetail (yearDate, monthDate, dayDate, totalRevenueIncome) values (2044, 6, 1, 7), (2044, 6, 2, 100)");
            string worker = Guid.NewGuid().ToString();
            site.Execute("insert into UserWorker (id, name, tel) values (@p0, '廿八工', '13928000001')", worker);
            site.Execute("insert into WorkerVIPAccountLog (id, userId, amount, orderTradeNo, status, payType, city, createTime) values (uuid(), @p0, 9, 'NS-28', 1, 1, '', '2044-01-01')", worker);
            var c = site.Client().Login();
            c.Get("/admin/other/PlatformIncomeAndPayment_list.aspx");
            Assert.Contains("|平台抽成|7.00|", Text(c.Download("txtStar", "2044-06-01", "txtEnd", "2044-06-01", "btnExport", "x")));
            c.Get("/admin/other/memberCenter/memberworkerwithdraw_list.aspx");
            Assert.StartsWith("廿八工|9.00|NS-28", Text(c.Download("txtKey", "13928000001", "btnExport", "x")).Split('\n')[1]);
            c.Get("/admin/other/memberCenter/Workergroupsetting_list.aspx");
            // A postback raised by the page-number box itself must keep the value typed into it.
            c.Post("txtPageNum", "1", "__EVENTTARGET", "txtPageNum", "__EVENTARGUMENT", "");
            Assert.Equal("1", c.Value("txtPageNum"));
        }

        /// <summary>The handler fetches the picture from the object store on this site; fetches left open used up the connections to it by the third request.</summary>
        [Fact]
        public async System.Threading.Tasks.Task HbQrHandlerClosesItsPictureFetch()
        {
            // The site serves this folder itself, so the picture URL below points back at the same
            // site.
            string store = Directory.CreateDirectory(Path.Combine(site.SiteDir, "oss", "renvenix", "upload")).FullName;
            File.Copy(Path.Combine(site.SiteDir, "upload", "def.jpg"), Path.Combine(store, "def.jpg"), true);
            // A plain HttpClient without login is used, with a 30-second limit on each request.
            using (var http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + SiteFixture.SitePort), Timeout = TimeSpan.FromSeconds(30) })
            {
                // Four requests go one after another, and each must still come back as a PNG.
                for (int i = 0; i < 4; i++)
                {
                    var r = await http.GetAsync("/admin/user/HbQrHandler.ashx?picid=" + Uri.EscapeDataString("http://127.0.0.1:" + SiteFixture.SitePort + "/oss/renvenix/upload/def.jpg"));
                    Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType);
                }
            }
        }
    }
}
