/*
 * Drives the admin car-type, worker-type, price and city-opening pages through a logged-in
 * AdminClient from the shared site fixture, then checks the resulting rows with direct SQL.
 * Helpers insert car types and areas straight into the database and pull posted field names out of
 * the returned HTML with regular expressions. Test data uses names starting with 十四 and city ids
 * starting with 1414, so the rows can be told apart from other tests' rows. Tests that predict the
 * next dictionary code read the current maximum before submitting, which relies on the "site"
 * collection running its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The car type, worker type and price pages of src/other and the open-city page area_Msg.
    /// </summary>
    [Collection("site")]
    public class CarTypeTests
    {
        /// <summary>
        /// Fixture shared by the "site" collection; it gives admin clients and runs SQL directly
        /// through Scalar and Execute.
        /// </summary>
        private readonly SiteFixture site;

        public CarTypeTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Values posted for the remarksCont checkboxes; compared as strings, Feature1 sorts before
        /// Feature3, which matches the group_concat order used in the asserts.
        /// </summary>
        private const string Feature1 = "c7000000-0000-0000-0000-000000000001", Feature2 = "c7000000-0000-0000-0000-000000000002", Feature3 = "c7000000-0000-0000-0000-000000000003";

        /// <summary>
        /// Returns the first column of the first row as text; Convert.ToString turns null or DBNull
        /// into "", so a missing row gives an empty string rather than an exception.
        /// </summary>
        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>
        /// coalesce makes an empty table report 0, so the next code is 1; the table name is
        /// concatenated and is only ever passed as a constant here.
        /// </summary>
        private int MaxCode(string table)
        {
            return Convert.ToInt32(site.Scalar("select coalesce(max(code), 0) from " + table));
        }

        /// <summary>An enabled (or disabled) car type with the next code; returns its id and code.</summary>
        private (string id, string code) CarType(string name, int status = 1)
        {
            // The code is worked out inside the insert as max(code)+1 over the same table, so an
            // empty table gives code 1 and each call gives the next number; it is then read back
            // as text.
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into CarTypeDictionary (id, code, name, status) select @p0, coalesce(max(code), 0) + 1, @p1, @p2 from CarTypeDictionary", id, name, status);
            return (id, Q("select code from CarTypeDictionary where id=@p0", id));
        }

        private string Area(long cityId, string name)
        {
            // The area is stored open (status 1) with freight open, and its cityId is what the
            // settings tables key on as a string.
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into Area (id, cityId, name, status, unifyCity, isOpenFreight) values (@p0, @p1, @p2, 1, '', 1)", id, cityId, name);
            return id;
        }

        /// <summary>The post name of the checkbox (list item) whose value is given.</summary>
        private static string Box(AdminClient c, string value)
        {
            // Matches a name attribute optionally followed by disabled="disabled" and then the
            // given value; for name="a$b" disabled="disabled" value="X" it returns a$b. The value
            // goes into the pattern unescaped, and no match yields "".
            return Regex.Match(c.Html, "name=\"([^\"]+)\" (?:disabled=\"disabled\" )?value=\"" + value + "\"").Groups[1].Value;
        }

        private static void Delete(AdminClient c, string id)
        {
            // The repeater row prefix, such as rptList$ctl03, is found through the hidden hidId
            // field holding the id; the postback then ticks that row's chkId box and fires
            // btnDelete. If the id is not on the page, the prefix is "".
            string row = Regex.Match(c.Html, "name=\"(rptList\\$ctl\\d+)\\$hidId\" value=\"" + id + "\"").Groups[1].Value;
            c.Post("__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "", row + "$chkId", "on");
        }

        [Fact]
        public void CarTypeEditGivesANewTypeTheNextCodeAndKeepsItWhenItsFeaturesChange()
        {
            // Read before the page saves anything, so the new type is expected to get exactly this
            // code.
            int next = MaxCode("CarTypeDictionary") + 1;
            var c = site.Client().Login();
            c.Get("/admin/other/carType_edit.aspx");
            // Ticking boxes 0 and 2 should store two feature links, Feature1 and Feature3.
            ArchiveForm.Submit(c, "txtTitle", "十四厢车", "txtCapacity", "1.5", "txtLength", "2.7", "ddlShowLen", "1", "ddlNeedCarNo", "0", "ddlCarGoup", "",
                "remarksCont$0", Feature1, "remarksCont$2", Feature3, "btnSubmit", "x");
            Assert.Contains("保存成功！", c.Html);
            string id = Q("select id from CarTypeDictionary where name='十四厢车' and code=@p0", next);
            string features = "select group_concat(carTypeFeatureDictionaryId order by carTypeFeatureDictionaryId) from CarTypeFeature where carTypeDictionaryId=@p0";
            Assert.Equal(Feature1 + "," + Feature3, Q(features, id));

            c.Get("/admin/other/carType_edit.aspx?action=edit&id=" + id);
            // The capacity entered as 1.5 comes back formatted with two decimals.
            Assert.Equal("1.50", c.Value("txtCapacity"));
            // Only box 1 is ticked now, so the stored features must be replaced by Feature2 alone
            // and not added to the earlier two.
            ArchiveForm.Submit(c, "txtTitle", "十四厢车改", "ddlShowLen", "0", "ddlNeedCarNo", "1", "ddlCarGoup", "1", "remarksCont$1", Feature2, "btnSubmit", "x");
            // The code must still be next after renaming; the flags come from the three
            // drop-downs, and updateTime has to be set by the edit.
            Assert.Equal(next + " 十四厢车改 0 1 1", Q("select concat_ws(' ', code, name, IsShowLength, IsNeedCarNo, specialCarGroup) from CarTypeDictionary where id=@p0 and updateTime is not null", id));
            Assert.Equal(Feature2, Q(features, id));
            c.Get("/admin/other/cartype_list.aspx");
            Assert.Contains("十四厢车改", c.Html);
        }

        [Fact]
        public void CapacityRowsAreSavedForAnEnabledCarType()
        {
            var car = CarType("十四容量车");
            // A disabled type (status 0) must not appear in the capacity page's car list.
            CarType("十四停用车", 0);
            var c = site.Client().Login();
            c.Get("/admin/other/carTypeCapatity_edit.aspx");
            Assert.Contains(">十四容量车</option>", c.Html);
            Assert.DoesNotContain("十四停用车", c.Html);
            // selArea carries the car type's code, which becomes the capacity row's code;
            // txtServerInstration ends up in lengthlist.
            ArchiveForm.Submit(c, "selArea", car.code, "txtTitle", "十四2吨", "txtCapacity", "2", "txtLength", "4.2", "txtWidth", "1.8", "txtHeight", "1.8",
                "selOrderTypes", "1", "selShowLength", "1", "txtServerInstration", "4.2米", "btnSubmit", "x");
            Assert.Contains("保存成功！", c.Html);
            Assert.Equal(car.code + " 2 4.2 1 4.2米", Q("select concat_ws(' ', code, capacity, length, status, lengthlist) from CarTypeCapitity where name='十四2吨'"));
            c.Get("/admin/other/cartypeCapatity_list.aspx");
            Assert.Contains("十四2吨", c.Html);
        }

        [Fact]
        public void CarTypeAreaEditAddsATypeToACityAndRefusesANameTakenElsewhere()
        {
            // Two areas in different cities, so the second save can try the same type name in
            // another city.
            string area = Area(14140001, "十四甲市"), other = Area(14140002, "十四乙市");
            int next = MaxCode("CarTypeDictionary") + 1;
            var c = site.Client().Login();
            c.Get("/admin/other/carTypearea_edit.aspx");
            ArchiveForm.Submit(c, "hfId", area, "hfArea", "十四甲市", "txtTitle", "十四区域车", "txtSort", "3", "txtcapacity", "3", "txtLength", "4.2", "txtWidth", "2", "txtHeight", "2", "btnSubmit", "x");
            Assert.Contains("操作成功！", c.Html);
            string type = Q("select id from CarTypeDictionary where name='十四区域车' and code=@p0", next);
            // The setting stores the city id as the string '14140001', not the Area row's id,
            // along with the posted sort order.
            string setting = Q("select id from CarAreaSetting where carTypeId=@p0 and areaId='14140001' and sortId=3", type);

            c.Get("/admin/other/carTypearea_edit.aspx");
            // Reusing the name in another city is refused, and the count below shows that no
            // second dictionary row was created.
            ArchiveForm.Submit(c, "hfId", other, "txtTitle", "十四区域车", "txtSort", "1", "txtcapacity", "1", "txtLength", "1", "txtWidth", "1", "txtHeight", "1", "btnSubmit", "x");
            Assert.Contains("名称不能重复！", c.Html);
            Assert.Equal("1", Q("select count(*) from CarTypeDictionary where name='十四区域车'"));

            c.Get("/admin/other/carTypearea_edit.aspx?action=edit&id=" + setting);
            Assert.Equal("十四区域车", c.Value("txtTitle"));
            // Editing through the setting's id changes both the setting's sort and the type's
            // length, still with a single setting row; the length is stored as 4.50.
            ArchiveForm.Submit(c, "txtSort", "5", "txtLength", "4.5", "btnSubmit", "x");
            Assert.Equal("1 5 4.50", Q("select concat_ws(' ', count(*), max(s.sortId), max(t.length)) from CarAreaSetting s join CarTypeDictionary t on t.id=s.carTypeId where t.name='十四区域车'"));
        }

        [Fact]
        public void TypeChoosersDisableTheCitysTypesAndSendTheChosenOnesToTheCitySettings()
        {
            string area = Area(14140003, "十四丙市");
            var set = CarType("十四已设车");
            var pick = CarType("十四新选车");
            string job = Guid.NewGuid().ToString(), setJob = Guid.NewGuid().ToString();
            // Two worker types with fixed codes; one is marked as already set for the city below.
            site.Execute("insert into WorkerTypeDictionary (id, code, name, status) values (@p0, 1401, '十四新工种', 1), (@p1, 1402, '十四已设工种', 1)", job, setJob);
            // These rows mark the first car type and the second worker type as already set for
            // city 14140003, so the chooser pages must show them disabled.
            site.Execute("insert into CarPushAreaSetting (id, areaId, carTypeId, status) values (@p0, '14140003', @p1, 1)", Guid.NewGuid().ToString(), set.id);
            site.Execute("insert into WorkerAreaSetting (id, areaId, workerTypeId, status) values (@p0, '14140003', @p1, 1)", Guid.NewGuid().ToString(), setJob);
            var c = site.Client().Login();

            c.Get("/admin/other/cartype_show.aspx?areaid=" + area + "&city=14140003");
            Assert.Matches("disabled=\"disabled\" value=\"" + set.id + "\"", c.Html);
            // Posting the picked checkbox with btnTuresh should land on the area settings page,
            // which then shows a name box for the picked type.
            c.Post(Box(c, pick.id), pick.id, "btnTuresh", "确定");
            Assert.Equal("/admin/settings/area_settings.aspx", c.Url);
            Assert.Contains("id=\"txtCarTypeName_" + pick.id, c.Html);

            c.Get("/admin/other/WorkerType_show.aspx?areaid=" + area + "&city=14140003");
            Assert.Matches("disabled=\"disabled\" value=\"" + setJob + "\"", c.Html);
            c.Post(Box(c, job), job, "btnTuresh", "确定");
            Assert.Equal("/admin/settings/areaWorker_settings.aspx", c.Url);
            Assert.Contains("id=\"txt_dwname_" + job, c.Html);
        }

        [Fact]
        public void WorkerTypeEditGivesANewTypeTheNextCodeAndEditingKeepsItAndItsInsertTime()
        {
            int next = MaxCode("WorkerTypeDictionary") + 1;
            var c = site.Client().Login();
            c.Get("/admin/other/WorkerType_edit.aspx");
            ArchiveForm.Submit(c, "txtTitle", "十四搬运工", "txtCardName", "搬运", "rbServerJobPic", "1", "txtMinPerson", "1", "txtMaxPerson", "4", "txtStandPerson", "2",
                "txtServerInstration", "按小时", "btnSubmit", "x");
            Assert.Contains("保存成功！", c.Html);
            string id = Q("select id from WorkerTypeDictionary where name='十四搬运工' and code=@p0 and isCanServicesItem=1 and content='按小时'", next);

            // Insert time is set to a known value so that the later assert shows an edit keeps it
            // rather than rewriting it.
            site.Execute("update WorkerTypeDictionary set insertTime='2024-01-02' where id=@p0", id);
            c.Get("/admin/other/WorkerType_edit.aspx?action=edit&id=" + id);
            Assert.Equal("4", c.Value("txtMaxPerson"));
            // Changing rbServerJobPic to 0 must clear isCanServicesItem, while the code stays
            // next.
            ArchiveForm.Submit(c, "txtTitle", "十四装卸工", "txtMaxPerson", "6", "rbServerJobPic", "0", "btnSubmit", "x");
            Assert.Equal(next + " 十四装卸工 6 0 2024-01-02", Q("select concat_ws(' ', code, name, CanServicesMaxPeopleCount, isCanServicesItem, date(insertTime)) from WorkerTypeDictionary where id=@p0 and updateTime is not null", id));
            c.Get("/admin/other/workertype_list.aspx");
            Assert.Contains("十四装卸工", c.Html);
        }

        [Fact]
        public void CarPricesAreSavedPerCityAndTypeSearchedAndDeleted()
        {
            var small = CarType("十四价小车");
            var big = CarType("十四价大车");
            var c = site.Client().Login();
            // Fee fields shared by both price submits; they are appended after each record's own
            // fields.
            string[] fees = { "txtDayPrice", "300", "txtHourPrice", "50", "txtPerPrice", "3", "txtStartKm", "5", "txtOverDistance", "2.5", "txtHelpFee", "20", "txtHelpFee2", "40",
                "txtDriverMove", "30", "txtDriverMove2", "60", "txtGiveHand", "10", "txtGiveHand2", "20", "txtDrirun", "15", "btnSubmit", "x" };
            // Two prices for different cities and car types, so each search below can filter one
            // of them out.
            foreach (var (sku, city, car) in new[] { ("十四小车价", "十四甲市", small.code), ("十四大车价", "十四乙市", big.code) })
            {
                c.Get("/admin/other/carTypePrice_edit.aspx");
                var fields = new List<string> { "txtTitle", sku, "hfArea", city, "selCar", car, "txtStartPrice", "30", "txtSort", "备注" };
                fields.AddRange(fees);
                ArchiveForm.Submit(c, fields.ToArray());
                Assert.Contains("操作成功！", c.Html);
            }
            string id = Q("select Id from CarTypePricetbl where Sku='十四小车价' and City='十四甲市' and CarCode=@p0 and startMileagePrice=30 and driverGiveHand2=20", small.code);

            c.Get("/admin/other/carTypePrice_edit.aspx?action=edit&id=" + id);
            Assert.Contains("value=\"" + small.code + "\" selected", c.Html);
            // The edit must update in place: one row for the SKU, with the start price now 35.00.
            ArchiveForm.Submit(c, "selCar", small.code, "txtStartPrice", "35", "btnSubmit", "x");
            Assert.Equal("1 35.00", Q("select concat_ws(' ', count(*), max(startMileagePrice)) from CarTypePricetbl where Sku='十四小车价'"));

            c.Get("/admin/other/carTypePrice_list.aspx");
            // ddlCarType -1 with key 十四乙 returns only the big car's price, and the second search,
            // by the small car's code, drops the big one; the delete uses the page left by that
            // search.
            c.Post("txtKey", "十四乙", "ddlCarType", "-1", "btnSearch", "查询");
            Assert.Contains("十四大车价", c.Html);
            Assert.DoesNotContain("十四小车价", c.Html);
            c.Post("txtKey", "十四", "ddlCarType", small.code, "btnSearch", "查询");
            Assert.DoesNotContain("十四大车价", c.Html);
            Delete(c, id);
            Assert.Contains("删除数据成功！", c.Html);
            // Checks both that the row is gone and that the newest ManagerLog remark is the price
            // deletion's.
            Assert.Equal("0 删除用车价格配置", Q("select concat_ws(' ', (select count(*) from CarTypePricetbl where Id=@p0), (select remark from ManagerLog order by id desc limit 1))", id));
        }

        [Fact]
        public void MovingFeesAreSavedEditedAndDeleted()
        {
            var car = CarType("十四搬家车");
            var c = site.Client().Login();
            c.Get("/admin/other/carTypeMoveHomePrice_edit.aspx");
            // txtCityArr is stored as is in areas, commas included.
            ArchiveForm.Submit(c, "txtTitle", "十四搬家价", "txtCityArr", "十四甲市,十四乙市", "selCar", car.code, "txtCarryFee", "50", "txtOver50", "10", "txtOverTimeFee", "20",
                "txtHelpFee", "30", "txtDriverMoveFee", "40", "txtFloorPrice", "5", "txtDrirun", "25", "txtStopFee", "8", "btnSubmit", "x");
            Assert.Contains("操作成功！", c.Html);
            string id = Q("select id from CityCarPrice where remark='十四搬家价' and areas='十四甲市,十四乙市' and carCode=@p0 and carryFee=50", car.code);

            c.Get("/admin/other/carTypeMoveHomePrice_edit.aspx?action=edit&id=" + id);
            // The edit changes only the stop fee and must leave one row with stopPrice 12.00.
            ArchiveForm.Submit(c, "selCar", car.code, "txtStopFee", "12", "btnSubmit", "x");
            Assert.Equal("1 12.00", Q("select concat_ws(' ', count(*), max(stopPrice)) from CityCarPrice where remark='十四搬家价'"));
            c.Get("/admin/other/carTypeMoveHomePrice_list.aspx");
            Delete(c, id);
            Assert.Equal("0", Q("select count(*) from CityCarPrice where id=@p0", id));
        }

        [Fact]
        public void OpeningCitiesCopiesTheSourceSettingsToCitiesThatHaveNoAreaYet()
        {
            // The source city, three unopened cities and one already opened city, all under parent
            // 1414.
            site.Execute("insert into City (id, name, pid, level) values (14140011, '十四源市', 1414, 2), (14140012, '十四新一市', 1414, 2), (14140013, '十四新二市', 1414, 2), " +
                "(14140014, '十四已开市', 1414, 2), (14140015, '十四新三市', 1414, 2)");
            string source = Area(14140011, "十四源市");
            Area(14140014, "十四已开市");
            // Two source settings whose start prices add up to 30 + 40 = 70, the sum each copied
            // city must reach.
            site.Execute("insert into AreaSettings (id, areaId, cityId, carTypeId, startMileagePrice, status) values (@p0, '14140011', 14140011, 1, 30, 1), (@p1, '14140011', 14140011, 2, 40, 1)",
                Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
            var c = site.Client().Login();
            c.Get("/admin/other/area_Msg.aspx?id=" + source);
            // Opens several cities by name, including one that already has an area; the page is
            // reloaded before the single-city opening through hfCity.
            ArchiveForm.Submit(c, "txtAllCityid", "十四新一市,十四新二市,十四已开市", "btnSave", "开通");
            c.Get("/admin/other/area_Msg.aspx?id=" + source);
            ArchiveForm.Submit(c, "hfCity", "十四新三市", "btnSave", "开通");
            // MySQL concat_ws skips NULLs, so a city with no settings yields only two parts: the
            // sum is NULL and drops out.
            string copied = "select concat_ws(' ', (select count(*) from Area where cityId=@p0 and isOpenFreight=1), (select count(*) from AreaSettings where areaId=@p0), " +
                "(select sum(startMileagePrice) from AreaSettings where areaId=@p0))";
            foreach (long city in new[] { 14140012L, 14140013L, 14140015L })
            {
                // Each newly opened city gets one open area and both settings: "1 2 70.00".
                Assert.Equal("1 2 70.00", Q(copied, city));
            }
            // The already-opened city keeps its one area and gets no copied settings.
            Assert.Equal("1 0", Q(copied, 14140014L));
        }
    }
}
