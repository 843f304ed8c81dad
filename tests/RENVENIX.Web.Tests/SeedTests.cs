/*
 * Checks seed-dependent behaviour of two admin pages. Each test writes rows directly through the
 * shared SiteFixture, drives the page with a logged-in AdminClient, and reads the result back from
 * the HTML or through Q.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>What the pages' own code expects of the seed: the region numbering, the nationwide push rows, 顺丰车.</summary>
    [Collection("site")]
    public class SeedTests
    {
        private readonly SiteFixture site;

        public SeedTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs a scalar query on the site database and returns the result as a string.
        /// Convert.ToString gives an empty string for a null result.
        /// </summary>
        private string Q(string sql, params object[] args) => Convert.ToString(site.Scalar(sql, args));

        [Fact]
        public void CitySearchWithoutACityListsTheFallbackCity()
        {
            const string tel = "13926000001";
            // The two orders share the shipper phone and differ only in areaName, so the search
            // below shows which city it keeps.
            site.Execute("insert into [Order] (id, orderNo, shipperTel, OrderTypes, status, totalAmount, createTime, bookTime, areaName) values " +
                "(uuid(), 'T26-1', @p0, 1, 11000, 100, now(), now(), '北京市'), (uuid(), 'T26-2', @p0, 1, 11000, 100, now(), now(), '南京市')", tel);
            var c = site.Client().Login();
            c.Get("/admin/other/orderFalse_list.aspx");
            c.Post("txtKey", tel, "isCheckArea", "on", "btnSearch", "x");
            // The regex collects every order number that stands between tags, so the joined list
            // must be exactly T26-1; a listed T26-2 would fail the comparison.
            Assert.Equal("T26-1", string.Join(",", Regex.Matches(c.Html, ">(T26-\\d+)<").Cast<Match>().Select(m => m.Groups[1].Value)));
            c.Get("/admin/other/orderFalse_list.aspx");
            Assert.Contains(">T26-1<", c.Html);
        }

        [Fact]
        public void ANewPushCityGetsARowForEveryCarType()
        {
            string city = Q("select id from City where name=@p0", "泉州市");
            var c = site.Client().Login();
            c.Get("/admin/other/pushSettings/pusharea_list.aspx");
            c.Get("/admin/other/pushSettings/pusharea_edit.aspx?action=add");
            // Only three rblCheckBondStatus fields are posted, but the query below expects a
            // fourth row, for 顺丰车, holding 0.
            c.Post("hfCity", city, "status", "rbQiyong", "rblCheckBondStatus_1", "0", "rblCheckBondStatus_2", "1", "rblCheckBondStatus_3", "0", "btnSubmit", "x");
            Assert.Contains("保存成功", c.Html);
            // Adding 0 to checkBondStatus makes the value print as a number. Ordering by t.code
            // fixes the sequence of the four car-type names.
            Assert.Equal("小面包车 0,中面包车 1,厢式货车 0,顺丰车 0", Q("select group_concat(concat(t.name, ' ', s.checkBondStatus + 0) order by t.code) " +
                "from CarPushAreaSetting s join CarTypeDictionary t on t.id = s.carTypeId where s.areaId=@p0", city));
        }
    }
}
