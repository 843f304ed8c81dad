/*
 * Drives the car archive admin pages the way a browser does and checks what they write to the
 * C_Car tables and show in their lists and exports. ArchiveForm.Submit rebuilds each page's form
 * from the client's last HTML, so every test first opens a page and then submits with only the
 * fields it changes. The Car and CarType helpers seed a record and its five detail rows (contact,
 * costs, dates, pictures, plus an insurance record on adds), and Q reads values back. A static
 * counter ages each seeded record a second further, which fixes the order the list assertions
 * expect.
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
    /// <summary>Form posts of the car archive, customer center and driver invitation tests.</summary>
    internal static class ArchiveForm
    {
        /// <summary>
        /// Submits the form as a browser does: its text and hidden inputs, each select's chosen option, then the given
        /// fields (a name given twice is sent twice, as ticked boxes are).
        /// </summary>
        public static string Submit(AdminClient c, params string[] nameValues)
        {
            // Fields are kept in a list rather than a dictionary so the same name can be sent more
            // than once.
            var fields = new List<KeyValuePair<string, string>>();
            // Replaces any earlier field of that name, so a later input with the same name wins.
            void Set(string name, string value)
            {
                fields.RemoveAll(f => f.Key == name);
                fields.Add(new KeyValuePair<string, string>(name, value));
            }
            // Only text and hidden inputs are scraped. Radio buttons and checkboxes are never sent
            // unless the caller gives them, as the status and area checkbox tests do.
            foreach (Match m in Regex.Matches(c.Html, "<input [^>]*type=\"(?:text|hidden)\"[^>]*>"))
            {
                // Attribute values are HTML-decoded, so an encoded value such as &amp; is posted
                // as the page's real text.
                Set(Regex.Match(m.Value, "name=\"([^\"]+)\"").Groups[1].Value, HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value));
            }
            foreach (Match m in Regex.Matches(c.Html, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A select's value is the option marked selected, matched only when that attribute
                // comes before value. Otherwise it is the first option carrying a value, as a
                // browser would send it.
                var option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                option = option.Success ? option : Regex.Match(m.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                Set(m.Groups[1].Value, HttpUtility.HtmlDecode(option.Groups[1].Value));
            }
            var given = new HashSet<string>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                // The first time a caller gives a name, it removes the scraped value of that name.
                // Repeats of the same name are appended, so two ticked boxes both reach the
                // server.
                if (given.Add(nameValues[i]))
                {
                    fields.RemoveAll(f => f.Key == nameValues[i]);
                }
                fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            }
            // Resolves the form's action against the current page's path. An action of
            // invalidcar_list.aspx on /admin/other/carManagement/driver_list.aspx posts to
            // /admin/other/carManagement/invalidcar_list.aspx, and only the path and query are
            // kept.
            string action = HttpUtility.HtmlDecode(Regex.Match(c.Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            return c.PostTo(new Uri(new Uri("http://site" + c.Url), action).PathAndQuery, new FormUrlEncodedContent(fields));
        }

        /// <summary>The first cell of each row of the list table.</summary>
        public static string Rows(AdminClient c)
        {
            // Only rows whose first cell is a plain <td> right after <tr> are matched, so header
            // cells are skipped. The trimmed texts are joined with commas, in page order.
            return string.Join(",", Regex.Matches(c.Html, "<tr>\\s*<td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
        }
    }

    /// <summary>The car archive pages of other/carManagement: the driver records, their lists and export.</summary>
    [Collection("site")]
    public class CarArchiveTests
    {
        /// <summary>
        /// Used as the car type and brand ids of seeded records and of the add form.
        /// </summary>
        private const string Van = "c1000000-0000-0000-0000-000000000003", Brand = "cb000000-0000-0000-0000-000000000002";
        /// <summary>
        /// Static, so it keeps counting across tests and instances. Each record created later is
        /// given an older create and update time.
        /// </summary>
        private static int made;
        private readonly SiteFixture site;

        public CarArchiveTests(SiteFixture site)
        {
            this.site = site;
        }

        private string Q(string sql, params object[] args)
        {
            // Returns the scalar as text, so decimals and dates are compared in their string form.
            return Convert.ToString(site.Scalar(sql, args));
        }

        private AdminClient Open(string page)
        {
            // Each call logs in a new client, so a page's form state never carries over between
            // opens.
            var c = site.Client().Login();
            c.Get("/admin/other/carManagement/" + page);
            return c;
        }

        /// <summary>A car record with the parts its pages read (contact, costs, dates, pictures); each one is a second older than the one before.</summary>
        private string Car(string name, string tel, string type, string originCity, string city, int status = 0, string shangye = null, decimal total = 0, string picture = null)
        {
            string id = Guid.NewGuid().ToString();
            // The plate number is '档' followed by the phone number. The age is made seconds before
            // now, so records made first come out newest.
            site.Execute("insert into C_CarInfo (id, driverName, tel, originCity, city, carType, carBrand, plateNo, status, remorks, createTime, updateTime) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, concat('档', @p2), @p7, '', now() - interval @p8 second, now() - interval @p8 second)", id, name, tel, originCity, city, type, Brand, status, ++made);
            site.Execute("insert into C_CarConnUser (id, carId, userName, relationship) values (uuid(), @p0, '档联系人', '父母')", id);
            site.Execute("insert into C_CarCostsDetails (id, carId, servicesAmount, totalAmount) values (uuid(), @p0, 100, @p1)", id, total);
            // With no shangye date, a null insurance date is stored.
            site.Execute("insert into C_CarDateDetail (id, carId, carShangYeXianDate) values (uuid(), @p0, @p1)", id, shangye);
            site.Execute("insert into C_CarImageDetail (id, carId, imgIdCard) values (uuid(), @p0, @p1)", id, picture);
            return id;
        }

        private string CarType(string name)
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into C_CarType (id, typeCode, typeName) values (@p0, 90, @p1)", id, name);
            return id;
        }

        [Fact]
        public void AddDriverSavesTheRecordWithItsFivePartsAndAnEditUpdatesThem()
        {
            var c = Open("add_driver_edit.aspx");
            // A new record shows no status change button.
            Assert.DoesNotContain("btnUpdatDriverStatus", c.Html);
            // hfCity_2 is stored as originCity and hfCity as city, as the query below shows.
            ArchiveForm.Submit(c, "txtDriverName", "档测新增", "txtPhoneNumber", "13977000001", "hfCity", "110001", "hfCity_2", "119002", "txtConnUserName", "档父",
                "txtRelationShip", "父母", "txtCarType", Van, "txtCarBrand", Brand, "txtPlateNo", "粤B10001", "txtCarNoCreateTime", "2020-05-01",
                "txtCommericalTime", "2031-06-30", "txtServiceAmount", "100", "txtAllAmount", "4100.5", "txtImgIDNumFirst", "档测身份证",
                "txtChuxianDate", "2024-01-02", "txtChuxianContent", "追尾", "btnSubmit", "x");
            Assert.Contains("linkUrl(\"保存成功！\", \"driver_list.aspx\")", c.Html);
            string id = Q("select id from C_CarInfo where tel='13977000001'");
            Assert.Equal("档测新增 110001 119002 粤B10001 0", Q("select concat_ws(' ', driverName, originCity, city, plateNo, status) from C_CarInfo where id=@p0", id));
            string parts = "select concat_ws(' ', (select userName from C_CarConnUser where carId=@p0), (select totalAmount from C_CarCostsDetails where carId=@p0), " +
                "(select date(carShangYeXianDate) from C_CarDateDetail where carId=@p0), (select imgIdCard from C_CarImageDetail where carId=@p0), " +
                "(select concat(content, date(createTime)) from C_CarInsuranceRecord where carId=@p0))";
            // The insurance claim text and date are written to a separate C_CarInsuranceRecord row
            // along with the four detail rows.
            Assert.Equal("档父 4100.50 2031-06-30 档测身份证 追尾2024-01-02", Q(parts, id));

            string claimPicture = Guid.NewGuid().ToString();
            // Marks the claim row, so the check after the edit shows the edit updates that row
            // rather than replacing it.
            site.Execute("update C_CarInsuranceRecord set contentPicture=@p1 where carId=@p0", id, claimPicture);
            c.Get("/admin/other/carManagement/add_driver_edit.aspx?id=" + id + "&driver=true");
            Assert.Equal("粤B10001", c.Value("txtPlateNo"));
            ArchiveForm.Submit(c, "txtPlateNo", "粤B20002", "txtAllAmount", "5000", "btnSubmit", "x");
            Assert.Equal("档父 5000.00 2031-06-30 档测身份证 追尾2024-01-02", Q(parts, id));
            Assert.Equal(claimPicture, Q("select contentPicture from C_CarInsuranceRecord where carId=@p0", id));
            // The edit changes the plate on the same record; no second record is added for the
            // phone number.
            Assert.Equal("粤B20002 1", Q("select concat_ws(' ', plateNo, count(*)) from C_CarInfo where tel='13977000001'"));
            // Each detail table still holds exactly one row for the car.
            Assert.Equal("1 1", Q("select concat_ws(' ', (select count(*) from C_CarCostsDetails where carId=@p0), (select count(*) from C_CarInsuranceRecord where carId=@p0))", id));
        }

        [Fact]
        public void StatusChangeMovesARecordBetweenTheDriverAndInvalidLists()
        {
            string id = Car("档测转出", "13977000011", Van, "101001", "101001");
            var c = Open("add_driver_edit.aspx?id=" + id + "&driver=true");
            // A driver record opened with driver=true offers the two invalid statuses, 1 and 2.
            Assert.Equal("1,2", string.Join(",", Regex.Matches(c.Html, "name=\"rblStatus\" value=\"(\\d)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
            ArchiveForm.Submit(c, "rblStatus", "2", "txtChangeStatusNote", "车辆报废", "btnUpdatDriverStatus", "x");
            Assert.Contains("linkUrl(\"无效转出成功！\", \"invalidcar_list.aspx\")", c.Html);
            // The note is stored in remorks alongside the new status.
            Assert.Equal("2 车辆报废", Q("select concat_ws(' ', status, remorks) from C_CarInfo where id=@p0", id));
            c.Get("/admin/other/carManagement/invalidcar_list.aspx");
            ArchiveForm.Submit(c, "txtKey", "13977000011", "btnSearch", "x");
            // Status 2 is listed as 已报废 on the invalid list.
            Assert.Contains("<td>已报废</td>", c.Html);
            // saving the record's other fields keeps it invalid
            c.Get("/admin/other/carManagement/add_driver_edit.aspx?id=" + id);
            ArchiveForm.Submit(c, "txtPlateNo", "档改牌", "btnSubmit", "x");
            Assert.Equal("2 档改牌", Q("select concat_ws(' ', status, plateNo) from C_CarInfo where id=@p0", id));

            c.Get("/admin/other/carManagement/add_driver_edit.aspx?id=" + id);
            // Without driver=true only one status radio is shown. The submit below sends 0, which
            // returns the record to the driver list.
            Assert.Single(Regex.Matches(c.Html, "name=\"rblStatus\""));
            ArchiveForm.Submit(c, "rblStatus", "0", "txtChangeStatusNote", "误报", "btnUpdatDriverStatus", "x");
            Assert.Contains("linkUrl(\"正常转出成功！\", \"driver_list.aspx\")", c.Html);
            Assert.Equal("0 误报", Q("select concat_ws(' ', status, remorks) from C_CarInfo where id=@p0", id));

            // An id with no record refuses the status change and asks for a driver to be chosen.
            c.Get("/admin/other/carManagement/add_driver_edit.aspx?id=" + Guid.NewGuid() + "&driver=true");
            ArchiveForm.Submit(c, "rblStatus", "1", "btnUpdatDriverStatus", "x");
            Assert.Contains("请先选择司机信息！", c.Html);
        }

        [Fact]
        public void ShowPageAndPicturePagesShowTheRecordAndItsUploadedFile()
        {
            string picture = Guid.NewGuid().ToString();
            // The picture column holds a resource id, and the pages are expected to resolve it to
            // this path under /oss/renvenix.
            site.Execute("insert into C_CarResources (id, path, createTime) values (@p0, '/upload/carResources/dangce.jpg', now())", picture);
            string id = Car("档测查看", "13977000021", Van, "110001", "119002", picture: picture);
            var c = Open("driver_list_show.aspx?id=" + id);
            Assert.Equal("档测查看", c.Text("driverName"));
            // The stored city codes are expected to show as city names on the show page.
            Assert.Equal("南京市 深圳市", c.Text("originCity") + " " + c.Text("city"));
            Assert.Matches("value=\"13977000021\" readonly=\"ReadOnly\"", c.Html);
            Assert.Contains("/oss/renvenix/upload/carResources/dangce.jpg", c.Html);

            c.Get("/admin/other/carManagement/displaycarImg.aspx?imgurl=" + picture + "&title=" + Uri.EscapeDataString("<b>身份证"));
            // The title passed in the query is shown HTML-encoded.
            Assert.Contains("&lt;b&gt;身份证", c.Html);
            Assert.Contains("/oss/renvenix/upload/carResources/dangce.jpg", c.Html);
            // An image button posts its click point as .x and .y fields. After the rotate post,
            // the page still shows the same file.
            c.Post("btnRotate.x", "1", "btnRotate.y", "1");
            Assert.Contains("dangce.jpg", c.Html);

            c.Get("/admin/other/carManagement/carmanage_list.aspx");
            Assert.Contains("href=\"cost_list.aspx\"", c.Html);
            c.Get("/admin/other/carManagement/PhotoGraph.aspx");
            Assert.Contains("id=\"ImgPath\"", c.Html);

            // a record without its contact, cost, date and picture rows is shown and opened for editing
            string bare = Guid.NewGuid().ToString();
            // Only the main row exists, with none of the detail rows.
            site.Execute("insert into C_CarInfo (id, driverName, tel, carType, carBrand, status, createTime, updateTime) values (@p0, '档测单条', '13977000022', @p1, @p2, 0, now(), now())", bare, Van, Brand);
            c.Get("/admin/other/carManagement/driver_list_show.aspx?id=" + bare);
            Assert.Equal("档测单条", c.Text("driverName"));
            c.Get("/admin/other/carManagement/add_driver_edit.aspx?id=" + bare + "&driver=true");
            Assert.Equal("13977000022", c.Value("txtPhoneNumber"));
        }

        [Fact]
        public void DriverListFiltersByKeyCitiesAndInsuranceAndExportsTheChosenCarType()
        {
            string type = CarType("档测导出型");
            Car("档测列甲", "13977000031", type, "110001", "101001", shangye: "2031-01-10");
            Car("档测列乙", "13977000032", type, "101001", "119002", shangye: "2031-03-01");
            // Status 1 keeps this record off the driver list and out of the export.
            Car("档测列无效", "13977000033", type, "101001", "119002", status: 1);
            var c = Open("driver_list.aspx");
            Assert.Contains("btnExport", c.Html);
            ArchiveForm.Submit(c, "txtKey", "1397700003", "btnSearch", "x");
            // The key matches the phone prefix shared by all three records. Only the two with
            // status 0 are listed, newest first.
            Assert.Equal("档测列甲,档测列乙", ArchiveForm.Rows(c));
            // With isCheckBedArea ticked, hfCity_2 filters on the origin city, which only 甲 has as
            // 110001.
            ArchiveForm.Submit(c, "hfCity_2", "110001", "isCheckBedArea", "on", "btnSearch", "x");
            Assert.Equal("档测列甲", ArchiveForm.Rows(c));
            // With only isCheckArea ticked, hfCity filters on the city, and 乙 is listed even
            // though its origin is not 110001.
            ArchiveForm.Submit(c, "hfCity_2", "110001", "hfCity", "119002", "isCheckArea", "on", "btnSearch", "x");
            Assert.Equal("档测列乙", ArchiveForm.Rows(c));
            c.Get("/admin/other/carManagement/driver_list.aspx?page=1");
            Assert.Equal("档测列乙", ArchiveForm.Rows(c));
            // Only 甲's commercial insurance date, 2031-01-10, falls before 2031-02-01.
            ArchiveForm.Submit(c, "txtShangyeTime", "2031-02-01", "btnSearch", "x");
            Assert.Equal("档测列甲", ArchiveForm.Rows(c));

            c.Get("/admin/other/carManagement/driver_list.aspx");
            // Clears the date filter and exports only the new car type, so the sheet holds a
            // header row and the two valid records.
            var rows = Xls.Sheet(c.Download("ddlCarType", type, "txtShangyeTime", "", "btnExport", "x"));
            Assert.Equal(14, rows[0].Length);
            // Column 0 is the name, column 3 the origin code and column 13 the city name.
            Assert.Equal(new[] { "档测列甲 110001 北京市", "档测列乙 101001 深圳市" }, rows.Skip(1).Select(r => r[0] + " " + r[3] + " " + r[13]));
            // The car type is exported by its name, not its id.
            Assert.Equal("档测导出型", rows[1][2]);
        }

        [Fact]
        public void InvalidListFiltersByKindAndTheCostListShowsAmountsByCarTypeName()
        {
            string type = CarType("档测费用型");
            Car("档测过户", "13977000041", type, "101001", "101001", status: 1, total: 300);
            Car("档测报废", "13977000042", Van, "101001", "101001", status: 2, total: 200);
            Car("档测正常", "13977000043", type, "101001", "101001", total: 100);
            var c = Open("invalidcar_list.aspx");
            // Neither the invalid list nor the cost list offers an export.
            Assert.DoesNotContain("btnExport", c.Html);
            ArchiveForm.Submit(c, "txtKey", "1397700004", "btnSearch", "x");
            // The invalid list holds statuses 1 and 2, and the status 0 record is left out.
            Assert.Equal("档测过户,档测报废", ArchiveForm.Rows(c));
            ArchiveForm.Submit(c, "txtBaoType", "1", "btnSearch", "x");
            // txtBaoType 1 keeps only status 1, listed as 已过户.
            Assert.Equal("档测过户", ArchiveForm.Rows(c));
            Assert.Contains("<td>已过户</td>", c.Html);

            c.Get("/admin/other/carManagement/cost_list.aspx");
            Assert.DoesNotContain("btnExport", c.Html);
            ArchiveForm.Submit(c, "txtKey", "1397700004", "btnSearch", "x");
            // The cost list shows records of every status.
            Assert.Equal("档测过户,档测报废,档测正常", ArchiveForm.Rows(c));
            ArchiveForm.Submit(c, "ddlCarType", type, "btnSearch", "x");
            // Choosing the car type leaves out 档测报废, which uses the other type. Totals are shown
            // with two decimals, so 300 reads 300.00.
            Assert.Equal("档测过户,档测正常", ArchiveForm.Rows(c));
            Assert.Contains("<td>300.00</td>", c.Html);
        }
    }
}
