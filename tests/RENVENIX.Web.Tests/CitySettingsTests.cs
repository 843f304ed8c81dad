/*
 * Exercises the admin city settings pages: opening cities with price rules, vehicle and worker
 * settings per area, car types per area, special vehicles, coupons, packages, city QR short links
 * and company charge amounts. Each test logs in through the site fixture, posts form fields by
 * name and checks the stored rows with SQL. Helpers insert provinces, cities, areas and car types
 * directly, and locate repeater rows by their hidden ids to tick them for deletion. Province ids
 * are kept distinct per test so that city ids are not shared, and every delete goes through the
 * list page's btnDelete postback.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The city settings of src/settings: opened cities and their prices, vehicle and worker settings, car types per area,
    /// special vehicles, coupons, service packages, city QR short links and company charge amounts.
    /// </summary>
    [Collection("site")]
    public class CitySettingsTests
    {
        /// <summary>
        /// Fixture shared by the "site" collection; it gives admin clients and runs SQL directly.
        /// </summary>
        private readonly SiteFixture site;

        public CitySettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Posted as hfId by the tests that create a new record on an edit page.
        /// </summary>
        private const string NewArea = "00000000-0000-0000-0000-000000000000";

        /// <summary>A province of its own (id p) with cities p*1000+1 .. p*1000+n, so that tests do not share cities.</summary>
        private void Province(int p, params string[] cities)
        {
            // The province row has pid 0 and level 1; each city row has level 2 and the province
            // as pid, so Province(904, a, b, c) gives cities 904001, 904002 and 904003.
            site.Execute("insert into City (id, name, pid, level) values (@p0, @p1, 0, 1)", p, "测试省" + p);
            for (int i = 0; i < cities.Length; i++)
            {
                site.Execute("insert into City (id, name, pid, level) values (@p0, @p1, @p2, 2)", p * 1000 + i + 1, cities[i], p);
            }
        }

        private string Area(long cityId, string name)
        {
            string id = Guid.NewGuid().ToString();
            // Unlike the car-type tests, freight is left unset here; a test that needs it posts
            // rbFreight.
            site.Execute("insert into Area (id, cityId, name, status, unifyCity) values (@p0, @p1, @p2, 1, '')", id, cityId, name);
            return id;
        }

        private static string Row(AdminClient c, string id)
        {
            // Finds the repeater row prefix from the hidden hidId holding the id; "" means the id
            // is not on the current page, which a test uses to check that a row was filtered out.
            return Regex.Match(c.Html, "name=\"(rptList\\$ctl\\d+)\\$hidId\" value=\"" + id + "\"").Groups[1].Value;
        }

        private static void Delete(AdminClient c, params string[] ids)
        {
            // Several ids can be ticked in one postback; a repeated id sets the same key again.
            var fields = new System.Collections.Generic.Dictionary<string, string> { ["__EVENTTARGET"] = "btnDelete", ["__EVENTARGUMENT"] = "" };
            foreach (string id in ids)
            {
                fields[Row(c, id) + "$chkId"] = "on";
            }
            c.Post(fields);
        }

        private object Scalar(string sql, params object[] args)
        {
            // Returns the raw value, so asserts compare boxed values whose types must match: long
            // for count(*), decimal for money columns, int for int columns.
            return site.Scalar(sql, args);
        }

        [Fact]
        public void AreaEditAddsACityWithItsPricesAndEditingKeepsTheUnifiedCity()
        {
            Province(901, "甲市");
            var c = site.Client().Login();
            c.Get("/admin/settings/area_edit.aspx");
            // Only two start prices are posted, yet the asserts below expect four rule rows, with
            // carTypeId 4 holding 88.
            c.Post("status", "rbQiyong", "hfId", NewArea, "hfCity", "901001", "txt_startMileagePrice_1", "30", "txt_startMileagePrice_4", "88", "txtUnifyCity", "甲",
                "cbShipper", "on", "txtContent", "起步价30元", "btnSubmit", "x");
            Assert.Contains("修改信息成功！", c.Html);
            string id = Scalar("select id from Area where cityId=901001 and name='甲市' and status=1").ToString();
            Assert.Equal(4L, Convert.ToInt64(Scalar("select count(*) from AreaPriceRule where cityId=901001")));
            Assert.Equal(88m, Scalar("select startMileagePrice from AreaPriceRule where cityId=901001 and carTypeId=4"));

            c.Get("/admin/settings/area_edit.aspx?action=edit&id=" + id);
            Assert.Equal("30.00", c.Value("txt_startMileagePrice_1"));
            // rbJinyong saves status 0; txtUnifyCity is posted back from the loaded page, and the
            // unified city must stay 甲.
            c.Post("hfId", id, "hfCity", "901001", "status", "rbJinyong", "txtUnifyCity", c.Value("txtUnifyCity"), "cbDriver", "on", "txtContent", "x", "btnSubmit", "x");
            Assert.Equal(0, Scalar("select status from Area where id=@p0", id));
            Assert.Equal("甲", Scalar("select unifyCity from Area where id=@p0", id));
        }

        [Fact]
        public void AreaEditRefusesARepeatedCityAndChecksItsFields()
        {
            Province(902, "乙市");
            Area(902001, "乙市");
            var c = site.Client().Login();
            c.Get("/admin/settings/area_edit.aspx");
            // The city already has an area, so the save is refused and the area count stays 1.
            c.Post("status", "rbQiyong", "hfId", NewArea, "hfCity", "902001", "cbShipper", "on", "txtContent", "x", "btnSubmit", "x");
            Assert.Contains("地区名不能重复！", c.Html);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from Area where cityId=902001")));

            Province(903, "丙市", "丙二市");
            c.Get("/admin/settings/area_edit.aspx");
            // A non-numeric manpower price makes the page show the .NET FormatException message,
            // and no rule rows are saved for the city.
            c.Post("status", "rbQiyong", "hfId", NewArea, "hfCity", "903001", "txt_manpowerPrice_2", "八十", "cbShipper", "on", "txtContent", "x", "btnSubmit", "x");
            Assert.Contains("Input string was not in a correct format.", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from AreaPriceRule where cityId=903001")));
            c.Get("/admin/settings/area_edit.aspx");
            // Neither cbShipper nor cbDriver is posted, so the page asks for a client to be
            // chosen.
            c.Post("status", "rbQiyong", "hfId", NewArea, "hfCity", "903002", "txtContent", "x", "btnSubmit", "x");
            Assert.Contains("请选择客户端！", c.Html);
        }

        [Fact]
        public void AProvinceOpensItsUnopenedCities()
        {
            Province(904, "丁市", "戊市", "己市");
            Area(904002, "戊市");
            var c = site.Client().Login();
            c.Get("/admin/settings/area_edit.aspx");
            // hfCity holds the province id 904, which opens its cities; 904002 already has an
            // area.
            c.Post("status", "rbQiyong", "hfId", "0000", "hfCity", "904", "cbShipper", "on", "txtContent", "x", "btnSubmit", "x");
            // Three areas for three cities means the already-opened city was not given a second
            // area.
            Assert.Equal(3L, Convert.ToInt64(Scalar("select count(*) from Area where cityId in (904001, 904002, 904003)")));
            // Four rules each for the two newly opened cities: 2 × 4 = 8, and none for 904002.
            Assert.Equal(8L, Convert.ToInt64(Scalar("select count(*) from AreaPriceRule where cityId in (904001, 904003)")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from AreaPriceRule where cityId=904002")));
        }

        [Fact]
        public void AreaListSearchesAndDeletesACityWithItsSettings()
        {
            string a = Area(905001, "庚港市"), b = Area(905002, "辛港市");
            // The setting is keyed by the city id string '905001', which the delete must also
            // clear.
            site.Execute("insert into AreaSettings (id, areaId, cityId, areaSettingsCarTypeId, status) values (@p0, '905001', 905001, @p1, 1)", Guid.NewGuid(), Guid.NewGuid());
            var c = site.Client().Login();
            c.Get("/admin/settings/area_list.aspx");
            c.Post("txtKey", "港市", "btnSearch", "x");
            Assert.Contains("庚港市", c.Html);
            Assert.Contains("辛港市", c.Html);
            c.Post("txtKey", "庚港", "btnSearch", "x");
            Assert.DoesNotContain("辛港市", c.Html);
            // a role with only the View right on the list deletes nothing
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (55, 2, 'clerk55', sha2(concat('pass55', 's'), 256), 's', '城测职员', 0, now())");
            // Role 55 has only the View right on area_list, so its delete must be refused.
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (55, 'area_list', 'View')");
            var clerk = site.Client().Login("clerk55", "pass55", "城测职员");
            clerk.Get("/admin/settings/area_list.aspx");
            clerk.Post("txtKey", "庚港", "btnSearch", "x");
            Delete(clerk, a);
            Assert.Contains("您没有管理该页面的权限", clerk.Html);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from AreaSettings where areaId='905001'")));
            // The admin's delete removes the area and its settings but leaves the other area.
            Delete(c, a);
            Assert.Contains("删除数据成功！", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from Area where id=@p0", a)));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from AreaSettings where areaId='905001'")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from Area where id=@p0", b)));
        }

        private string CarType(string name, int code)
        {
            string id = Guid.NewGuid().ToString();
            // Unlike the car-type tests' helper, the code is given by the caller; the vehicle
            // settings test expects it as carTypeId.
            site.Execute("insert into CarTypeDictionary (id, code, name, status) values (@p0, @p1, @p2, 1)", id, code, name);
            return id;
        }

        private static string[] Levels(AdminClient c)
        {
            // Copies the four hidden level fields from the loaded page, so the post sends them
            // back unchanged.
            return new[] { "HidFiveLevel", c.Value("HidFiveLevel"), "HidFourLevel", c.Value("HidFourLevel"), "HidThreeLevel", c.Value("HidThreeLevel"), "HidTwoLevel", c.Value("HidTwoLevel") };
        }

        [Fact]
        public void VehicleSettingsSaveTheSwitchesTypesAndPushTurnsAndDeleteDisablesAType()
        {
            string area = Area(906001, "壬市"), t1 = CarType("小面", 11), t2 = CarType("中厢", 12);
            var c = site.Client().Login();
            // addcarTypeIds with comma-separated ids shows the chosen types on the settings page
            // before anything is saved.
            c.Get("/admin/settings/area_settings.aspx?action=addcarTypeIds&carTypeIds=" + t1 + "," + t2 + "&areaid=" + area);
            Assert.Contains("小面", c.Html);
            var fields = new System.Collections.Generic.List<string> { "hfId", area, "hfCity", "906001", "rbZiying", "1", "rbFreight", "1",
                "txt_startMileagePrice_" + t1, "41", "rblIsPrivacyOrderTel_" + t1, "1", "txt_orderPrivacyTelNums_" + t1, "17000000001",
                "PushTurn1", "2", "pushFirstLeavel", "1", "cbShipper", "on", "txtContent", "x", "btnSubmit", "x" };
            fields.AddRange(Levels(c));
            c.Post(fields.ToArray());
            Assert.Contains("修改信息成功！", c.Html);
            // rbZiying is saved as isOpenDriverQuality and rbFreight as isOpenFreight.
            Assert.Equal(1, Scalar("select isOpenDriverQuality from Area where id=@p0", area));
            Assert.Equal(1, Scalar("select isOpenFreight from Area where id=@p0", area));
            Assert.Equal(41m, Scalar("select startMileagePrice from AreaSettings where areaId='906001' and areaSettingsCarTypeId=@p0", t1));
            Assert.Equal("17000000001", Scalar("select orderPrivacyTelNums from AreaSettings where areaId='906001' and isPrivacyOrderTel=1"));
            // t2 had no posted prices but still gets a settings row, with carTypeId set to its
            // code 12.
            Assert.Equal(12, Scalar("select carTypeId from AreaSettings where areaId='906001' and areaSettingsCarTypeId=@p0", t2));
            // Four push level rows are saved for the area, and PushTurn1's value 2 is stored as
            // one level's pushLeavel.
            Assert.Equal(4L, Convert.ToInt64(Scalar("select count(*) from PushAreaLeavelSetting where areaId='906001' and status=1")));
            Assert.Equal("2", Scalar("select pushLeavel from PushAreaLeavelSetting where areaId='906001' and userLeavelId='5e000000-0000-0000-0000-000000000005'"));

            // "删除" disables a type, which then is no longer shown; choosing a type the city has already adds no second row.
            c.Get("/admin/settings/area_settings.aspx?action=edit&areaid=" + area);
            // The delete button is named per type, so posting btnDelete_ followed by t2's id
            // targets only that type.
            c.Post("hfId", area, "hfCity", "906001", "btnDelete_" + t2, "删除");
            Assert.Equal(0, Scalar("select status from AreaSettings where areaId='906001' and areaSettingsCarTypeId=@p0", t2));
            c.Get("/admin/settings/area_settings.aspx?action=edit&areaid=" + area);
            Assert.Contains("小面", c.Html);
            Assert.DoesNotContain("中厢", c.Html);
            c.Get("/admin/settings/area_settings.aspx?action=addcarTypeIds&carTypeIds=" + t1 + "&areaid=" + area);
            // The type is already set for the city, so choosing it again leaves one name box, not
            // two.
            Assert.Single(Regex.Matches(c.Html, "id=\"txtCarTypeName_" + t1));
            // The type chosen for this city and not saved does not show on another city's page.
            c.Get("/admin/settings/area_settings.aspx?action=edit&areaid=" + Area(906002, "壬二市"));
            Assert.DoesNotContain("txtCarTypeName_" + t1, c.Html);
        }

        [Fact]
        public void WorkerSettingsSaveThePackageAndPushTurns()
        {
            Province(907, "癸市"); // a city of the dictionary: one that is not is saved as 全国, whose pricing-rule title the vehicle settings' test takes
            string area = Area(907001, "癸市"), w = Guid.NewGuid().ToString();
            site.Execute("insert into WorkerTypeDictionary (id, code, name, status) values (@p0, 21, '测试搬运工', 1)", w);
            var c = site.Client().Login();
            c.Get("/admin/settings/areaWorker_settings.aspx?action=addcarTypeIds&carTypeIds=" + w + "&areaid=" + area);
            // The package fields are keyed by the worker type's id and are saved as JSON in
            // workerPackage.
            var fields = new System.Collections.Generic.List<string> { "hfId", area, "hfCity", "907001", "rbWorker", "1",
                "txt_dwname_" + w, "两小时", "txt_dwdesc_" + w, "2名师傅", "txt_dwprice1_" + w, "199", "txt_danwei_" + w, "次",
                "txt_manpowerPrice_" + w, "90", "PushTurn2", "3", "cbDriver", "on", "txtContent", "x", "btnSubmit", "x" };
            fields.AddRange(Levels(c));
            c.Post(fields.ToArray());
            Assert.Contains("修改信息成功！", c.Html);
            Assert.Equal(1, Scalar("select isOpenWorker from Area where id=@p0", area));
            // The package gets id 1 and one unit price with uid 1, and the price 199 is written as
            // 199.0.
            Assert.Equal("[{\"id\":1,\"title\":\"两小时\",\"desc\":\"2名师傅\",\"unitPrice\":[{\"uid\":1,\"unit\":\"次\",\"price\":199.0}]}]",
                Scalar("select workerPackage from AreaSettings where areaId='907001'"));
            Assert.Equal(90m, Scalar("select manpowerPrice from AreaSettings where areaId='907001'"));
            // Four worker push level rows are saved for the area.
            Assert.Equal(4L, Convert.ToInt64(Scalar("select count(*) from WorkerPushAreaLeavelSetting where areaId='907001'")));
            c.Get("/admin/settings/areaWorker_settings.aspx?action=edit&areaid=" + area);
            Assert.Equal("两小时", c.Value("txt_dwname_" + w));
            c.Get("/admin/settings/areaWorker_settings.aspx?action=addcarTypeIds&carTypeIds=" + w + "&areaid=" + area);
            // The worker type chosen again for this city must not show on another city's page.
            c.Get("/admin/settings/areaWorker_settings.aspx?action=edit&areaid=" + Area(907002, "癸二市"));
            Assert.DoesNotContain("txt_dwname_" + w, c.Html);
        }

        [Fact]
        public void CarTypeAreaListSearchesByCityAndDeletes()
        {
            string t = CarType("测试平板", 13), a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString();
            // Two settings of the same type in different cities; the search key below is the first
            // city's id.
            site.Execute("insert into CarAreaSetting (id, areaId, carTypeId, sortId, status, insertTime) values (@p0, '908001', @p2, 1, 1, now()), (@p1, '908002', @p2, 2, 1, now())", a, b, t);
            var c = site.Client().Login();
            c.Get("/admin/settings/carTypearea_list.aspx");
            c.Post("txtKey", "908001", "btnSearch", "x");
            Assert.Contains("测试平板", c.Html);
            // b's row is missing from the search results, so Row gives "".
            Assert.Equal("", Row(c, b));
            Delete(c, a);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from CarAreaSetting where id=@p0", a)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from CarAreaSetting where id=@p0", b)));
            Assert.Equal("删除车型地区", Scalar("select remark from ManagerLog order by id desc limit 1"));
        }

        [Fact]
        public void SpecialVehiclesAreAddedEditedAndDeleted()
        {
            var c = site.Client().Login();
            foreach (string name in new[] { "测试冷链车", "测试吊车" })
            {
                c.Get("/admin/settings/car_edit.aspx");
                // Two vehicles added through the same edit page, so the later delete can be shown
                // to leave the other one.
                c.Post("txtName", name, "txtTel", "13800000001", "txtPictureId", "/upload/def.jpg", "hfId", NewArea, "btnSubmit", "x");
                Assert.Contains("修改成功！", c.Html);
            }
            string id = Scalar("select id from Car where name='测试吊车'").ToString();
            c.Get("/admin/settings/car_edit.aspx?id=" + id);
            Assert.Equal("测试吊车", c.Value("txtName"));
            c.Post("txtName", "测试吊车", "txtTel", "13900000002", "hfId", id, "btnSubmit", "x");
            Assert.Equal("13900000002", Scalar("select tel from Car where id=@p0", id));
            // Two adds and one edit each log this remark; >= allows for earlier rows in the shared
            // log.
            Assert.True(Convert.ToInt64(Scalar("select count(*) from ManagerLog where remark='修改特殊车辆'")) >= 3);
            c.Get("/admin/settings/car_list.aspx");
            Delete(c, id);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from Car where id=@p0", id)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from Car where name='测试冷链车'")));
        }

        private void Coupon(AdminClient c, string page, string describe, string getType, string count)
        {
            c.Get("/admin/settings/" + page);
            // Every coupon is saved for the same two cities and with the same amounts; only the
            // page, description, get type and count vary.
            c.Post("txtDescribe", describe, "rbGetType", getType, "rbOrderType", "1", "txtMaxGetCount", "1", "txtAmount", "10", "txtCount", count,
                "txtMinAmount", "50", "rbStatus", "1", "txtTimeoutDay", "7", "hfArea", "南京市,福州市", "btnSubmit", "x");
            Assert.Contains("操作成功！", c.Html);
        }

        [Fact]
        public void CouponsAreNumberedAfterTheHighestAndCountWhatIsLeft()
        {
            var c = site.Client().Login();
            Coupon(c, "discount_edit.aspx", "测试券甲", "3", "100");
            int no = Convert.ToInt32(Scalar("select no from Discount where `describe`='测试券甲'"));
            // Coupon numbers start at 1001 or above and increase by one per coupon.
            Assert.True(no >= 1001);
            Coupon(c, "discount_edit.aspx", "测试券乙", "1", "20");
            Assert.Equal(no + 1, Scalar("select no from Discount where `describe`='测试券乙'"));
            Assert.Equal("南京市,福州市", Scalar("select areas from Discount where `describe`='测试券乙'"));

            string id = Scalar("select id from Discount where `describe`='测试券甲'").ToString();
            // Marks 30 coupons as taken, so raising the count to 120 must leave 120 - 30 = 90.
            site.Execute("update Discount set getCount=30 where id=@p0", id);
            c.Get("/admin/settings/discount_edit.aspx?id=" + id);
            Assert.Equal("测试券甲", c.Value("txtDescribe"));
            // Only the count, id and an empty area list are posted; orderTypes must keep the 1
            // saved at creation.
            c.Post("txtCount", "120", "hfId", id, "hfArea", "", "btnSubmit", "x");
            Assert.Equal(90, Scalar("select levelCount from Discount where id=@p0", id));
            Assert.Equal(1, Scalar("select orderTypes from Discount where id=@p0", id));

            c.Get("/admin/settings/discount_list.aspx");
            Delete(c, id);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from Discount where id=@p0", id)));
        }

        [Fact]
        public void WelfareCouponsAreTheBoughtOnes()
        {
            var c = site.Client().Login();
            // Both coupons are saved through the welfare page, but its list shows only the one
            // with get type 8.
            Coupon(c, "discountWelfare_edit.aspx", "测试福利券", "8", "10");
            Coupon(c, "discountWelfare_edit.aspx", "测试分享券", "2", "10");
            c.Get("/admin/settings/discountWelfare_list.aspx");
            Assert.Contains("测试福利券", c.Html);
            Assert.DoesNotContain("测试分享券", c.Html);
            string id = Scalar("select id from Discount where `describe`='测试福利券'").ToString();
            Delete(c, id);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from Discount where id=@p0", id)));
        }

        private void Package(AdminClient c, string title, string areas)
        {
            c.Get("/admin/settings/package_edit.aspx");
            // Posts a full package form without asserting; callers check the page's message.
            c.Post("txtTitle", title, "hfArea", areas, "txtPrice", "199", "txtSortId", "5", "controlType", "1", "orderShow", "1", "caltype", "1",
                "ddlTarget", "2", "txtUnitName", "次", "btnSubmit", "x");
        }

        [Fact]
        public void PackagesRefuseATitleRepeatedInTheSameCityAndAreListedByCity()
        {
            var c = site.Client().Login();
            Package(c, "测试套餐", "子市,丑市");
            Assert.Contains("操作成功！", c.Html);
            Assert.Equal(1, Scalar("select ControlType from Package where name='测试套餐'"));
            // 丑市 is shared with the first package, so repeating the title is refused.
            Package(c, "测试套餐", "丑市,寅市");
            Assert.Contains("在关联地区的城市中标题不能重复！", c.Html);
            // 寅市 is not among the first package's cities, so the same title is accepted and two
            // rows exist.
            Package(c, "测试套餐", "寅市");
            Assert.Contains("操作成功！", c.Html);
            Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from Package where name='测试套餐'")));

            Area(909001, "寅市");
            c.Get("/admin/settings/package_list.aspx");
            // Filtering by 寅市 shows only the package tied to that city, so its title appears once.
            c.Post("ddlOpenCity", "寅市", "txtKey", "测试", "btnSearch", "x");
            string id = Scalar("select id from Package where areas='寅市'").ToString();
            Assert.NotEqual("", Row(c, id));
            Assert.Single(Regex.Matches(c.Html, "测试套餐"));
            Delete(c, id);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from Package where name='测试套餐'")));

            // The look action opens the page read-only, without the submit button.
            c.Get("/admin/settings/package_edit.aspx?action=look&id=" + Scalar("select id from Package where name='测试套餐'"));
            Assert.DoesNotContain("btnSubmit", c.Html);
        }

        [Fact]
        public async System.Threading.Tasks.Task CityQrListMakesShortLinksThatResolveAndSortsByOrders()
        {
            Province(910, "卯市", "辰市");
            // Two orders in 辰市 and none in 卯市, so 辰市 must be listed first.
            site.Execute("insert into [Order] (id, orderNo, areaName) values (@p0, 'qr-1', '辰市'), (@p1, 'qr-2', '辰市')", Guid.NewGuid(), Guid.NewGuid());
            var c = site.Client().Login();
            c.Get("/admin/settings/cityqr_list.aspx");
            Assert.True(c.Html.IndexOf("辰市") < c.Html.IndexOf("卯市"));
            string link = Scalar("select shorturl2 from City where id=910002").ToString();
            // The short link is stored in City.shorturl2 and points at the local site's /s/ path.
            Assert.StartsWith("http://127.0.0.1:" + SiteFixture.SitePort + "/s/", link);
            Assert.Contains(link, c.Html);
            // Redirects are off, so the 302 response and its Location header can be inspected.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var response = await http.GetAsync(link);
                Assert.Equal(System.Net.HttpStatusCode.Found, response.StatusCode);
                Assert.EndsWith("wxQrHandler.ashx?city=910002&qrtype=qr2", response.Headers.Location.ToString());
            }
        }

        [Fact]
        public void CompanyAmountsAreListedNewestFirstAndDeleted()
        {
            string a = Guid.NewGuid().ToString(), b = Guid.NewGuid().ToString();
            // b was created later than a, so its amount must appear first on the list.
            site.Execute("insert into UserShipperChargeAmount (id, amount, giveAmount, createTime) values (@p0, 1111, 11, '2001-01-01'), (@p1, 2222, 22, '2001-02-01')", a, b);
            var c = site.Client().Login();
            c.Get("/admin/settings/companyAmount_list.aspx");
            Assert.True(c.Html.IndexOf("2222.00") < c.Html.IndexOf("1111.00"));
            Delete(c, b);
            // After the delete the page response mentions the list page again.
            Assert.Contains("companyAmount_list.aspx", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from UserShipperChargeAmount where id=@p0", b)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from UserShipperChargeAmount where id=@p0", a)));
        }
    }
}
