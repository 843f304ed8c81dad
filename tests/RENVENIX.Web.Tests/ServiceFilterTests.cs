/*
 * Tests the city and free/paid filters of the member, message and fee pages. The constructor seeds
 * a manager of two cities, plus a driver and a worker per city, once per test run. The tests then
 * log in as admin or as that manager, post a search through Search and read summary elements
 * through Totals. The expected totals come straight from the seeded amounts.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>Filters of the added services: several cities, the member totals' 免费/付费, a fee-page key that matches no user.</summary>
    [Collection("site")]
    public class ServiceFilterTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test. This static flag keeps the seed rows from
        /// being inserted again, which would double the totals.
        /// </summary>
        private static bool seeded;
        private readonly SiteFixture site;

        public ServiceFilterTests(SiteFixture site)
        {
            this.site = site;
            if (seeded)
            {
                return;
            }
            seeded = true;
            // A manager of the two cities 廿九甲市 and 廿九乙市, each with a driver and a worker who bought a VIP package (the 乙 worker's for free).
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) " +
                "values (1, 1, 'i29area', sha2(concat('pass', 's'), 256), 's', '廿九区域经理', 0, now(), '廿九甲市,廿九乙市')");
            // Each triple is the city suffix, the driver VIP amount and the worker VIP amount. 甲
            // gets 80 and 40 and 乙 gets 250 and 0, so driver totals add to 330 and worker totals
            // to 40.
            foreach (var u in new[] { new[] { "甲", "80", "40" }, new[] { "乙", "250", "0" } })
            {
                string d = Guid.NewGuid().ToString(), w = Guid.NewGuid().ToString();
                site.Execute("insert into UserBusiness (id, name, tel, city, createTime) values (@p0, @p1, '', @p2, now())", d, "廿九司机" + u[0], "廿九" + u[0] + "市");
                site.Execute("insert into UserWorker (id, name, tel, city, createTime) values (@p0, @p1, '', @p2, now())", w, "廿九工人" + u[0], "廿九" + u[0] + "市");
                site.Execute("insert into UserVIPSettingCorrelation (id, userId, amount, startTime, createTime) values (uuid(), @p0, @p1, now(), now())", d, u[1]);
                site.Execute("insert into WorkerVIPSettingCorrelation (id, userId, amount, startTime, createTime) values (uuid(), @p0, @p1, now(), now())", w, u[2]);
                site.Execute("insert into UserVIPAccountLog (id, userId, amount, status, createTime) values (uuid(), @p0, @p1, 1, now())", d, u[1]);
                site.Execute("insert into WorkerVIPAccountLog (id, userId, amount, status, createTime) values (uuid(), @p0, 5, @p1, now())", w, u[0] == "甲" ? 1 : 2);
            }
        }

        /// <summary>
        /// Opens the page fresh so its hidden fields are current, then posts the given name-value
        /// pairs plus btnSearch as one postback.
        /// </summary>
        private AdminClient Search(AdminClient c, string page, params string[] fields)
        {
            c.Get("/admin/other/" + page);
            c.Post(fields.Concat(new[] { "btnSearch", "x" }).ToArray());
            return c;
        }

        /// <summary>
        /// Reads each id's element text with AdminClient.Text and joins the texts with spaces, for
        /// example "2 330" for a count and an amount.
        /// </summary>
        private string Totals(AdminClient c, params string[] ids)
        {
            return string.Join(" ", ids.Select(c.Text));
        }

        [Fact]
        public void SeveralCitiesFilterAsAllOfThem()
        {
            string[] cities = { "北京市", "南京市" };
            foreach (var t in new[] { "UserShipper", "UserBusiness", "UserWorker" })
            {
                foreach (var city in cities)
                {
                    // Each row gets a mobileId that names its table and city, so the push audience
                    // can be checked per user type.
                    site.Execute("insert into " + t + " (id, name, tel, city, mobileId, createTime) values (uuid(), '廿九推送', '', @p0, @p1, now())", city, "i29-" + t + "-" + city);
                }
            }
            var c = site.Client().Login();
            c.Get("/admin/other/message_edit.aspx");
            c.Post("txtTitle", "廿九两城消息", "txtContent", "廿九", "rblBaseInfoType", "-1", "cbApp", "on", "rblTop", "0", "tblink", "", "hfArea", string.Join(",", cities),
                "hfCarId", "", "hfCar", "", "rblSendType", "0", "txtStar", "", "cbSendB", "on", "cbSendC", "on", "cbSendW", "on", "btnSubmit", "x");
            // Takes the newest outbox line that mentions this message title and keeps its third
            // tab-separated field, which the assertions below search for mobile ids.
            string audience = File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "jpush-outbox.txt")).Last(l => l.Contains("廿九两城消息")).Split('\t')[2];
            foreach (var t in new[] { "UserShipper", "UserBusiness", "UserWorker" })
            {
                // Only the 南京市 ids are checked: the second city in hfArea must reach all three
                // user types.
                Assert.Contains("i29-" + t + "-南京市", audience);
            }
            // A manager of two cities: the member totals count both.
            c = site.Client().Login("i29area", "pass", "廿九区域经理");
            // Both drivers count, giving 80 + 250 = 330. The workers give 40 + 0 = 40.
            Assert.Equal("2 330", Totals(Search(c, "memberCenter/member_list.aspx"), "totalCount", "totalAmount"));
            Assert.Equal("2 40", Totals(Search(c, "memberCenter/Workermember_list.aspx"), "totalCount", "totalAmount"));
        }

        [Fact]
        public void WorkerMemberTotalsFollowFreeOrPaid()
        {
            var c = site.Client().Login("i29area", "pass", "廿九区域经理");
            // ddlFreeType 0 keeps only the 乙 worker, whose package cost 0. Value 1 keeps only the
            // 甲 worker, with 40.
            Assert.Equal("1 0", Totals(Search(c, "memberCenter/Workermember_list.aspx", "ddlFreeType", "0"), "totalCount", "totalAmount"));
            Assert.Contains("廿九工人乙", c.Html);
            Assert.Equal("1 40", Totals(Search(c, "memberCenter/Workermember_list.aspx", "ddlFreeType", "1"), "totalCount", "totalAmount"));
        }

        [Fact]
        public void FeePagesShowNothingForAKeyThatMatchesNoUser()
        {
            var c = site.Client().Login();
            // A key that names no user must give a zero total and list none of the seeded drivers.
            Assert.Equal("0", Totals(Search(c, "memberCenter/memberwithdraw_list.aspx", "txtKey", "廿九无此人"), "totalAmount"));
            Assert.DoesNotContain("廿九司机", c.Html);
            // The phone key matches none of the seeded workers, whose tel is empty.
            Assert.Equal("0 0", Totals(Search(c, "memberCenter/memberworkerwithdraw_list.aspx", "txtKey", "13929000000"), "totalAmount", "totalRefund"));
            Assert.DoesNotContain("廿九工人", c.Html);
        }
    }
}
