/*
 * Exercises the admin driver pages (list, edit, car sticker verification, bonuses, freezing, push
 * messages, rankings, heat map) with a logged-in AdminClient. The constructor seeds cities, areas
 * and car types once per process, and every test shares them. The Driver helper inserts
 * UserBusiness rows with a unique phone number from Tel, plus an optional raw update. Each test
 * posts a form and then checks the HTML, the database through SiteFixture.Scalar, or the outbox
 * files the site writes under App_Data. Text and ids carry test-specific prefixes because the
 * database is shared across tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The driver pages of user/ and user/car_verify/.
    /// </summary>
    [Collection("site")]
    public class DriverTests
    {
        private readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance for each test, so the seed flag is static and is checked and
        /// set under this lock so the inserts run only once.
        /// </summary>
        private static readonly object seedLock = new object();
        private static bool seeded;
        // Cities (Area.cityId = City.id) and car types of these tests.
        private const string CarA = "8a000000-0000-0000-0000-000000000001", CarB = "8a000000-0000-0000-0000-000000000002", CarC = "8a000000-0000-0000-0000-000000000003";
        /// <summary>
        /// Shared counter behind Tel, advanced with Interlocked.Increment.
        /// </summary>
        private static int telSeq;

        public DriverTests(SiteFixture site)
        {
            this.site = site;
            lock (seedLock)
            {
                if (seeded)
                {
                    return;
                }
                // Area ties an area name to a cityId; the City ids 880101 and 880102 are what the
                // hfCity and ddlOpenCity filters post.
                site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 880101, '八城甲', 1), (uuid(), 880102, '八城乙', 1), (uuid(), 880103, '八城丙', 1)");
                site.Execute("insert into City (id, name, pid, level) values (880100, '八省', 0, 1), (880101, '八城甲', 880100, 2), (880102, '八城乙', 880100, 2)");
                // UserBusiness.carType stores the numeric code (881–883), while the settings
                // tables store the id Guid, so assertions expect CarA to CarC there.
                site.Execute("insert into CarTypeDictionary (id, code, name, status) values (@p0, 881, '八型甲', 1), (@p1, 882, '八型乙', 1), (@p2, 883, '八型丙', 1)", CarA, CarB, CarC);
                seeded = true;
            }
        }

        private static string Tel()
        {
            // Builds "1398" plus seven digits: the counter plus TickCount % 10000 * 100. For
            // example, counter 5 and a tick remainder of 1234 give 123405, padded to "0123405", so
            // the number is 13980123405. The counter varies within one run and the tick part
            // varies between runs.
            return "1398" + (System.Threading.Interlocked.Increment(ref telSeq) + Environment.TickCount % 10000 * 100).ToString("D7");
        }

        private string Driver(string name, string city = "八城甲", int carType = 881, string tel = null, string set = null)
        {
            string id = Guid.NewGuid().ToString();
            // The fixed salt 's1' makes stored password hashes predictable; a phone number comes
            // from Tel unless one is given.
            site.Execute("insert into UserBusiness (id, name, tel, salt, city, carType, createTime) values (@p0, @p1, @p2, 's1', @p3, @p4, now())", id, name, tel ?? Tel(), city, carType);
            if (set != null)
            {
                // set is a raw SQL assignment list appended to the update, used to put a driver
                // into a particular status, balance or rate.
                site.Execute("update UserBusiness set " + set + " where id=@p0", id);
            }
            return id;
        }

        private static string[] Names(AdminClient c, string prefix)
        {
            // Returns the cells starting with the prefix in page order, so an array comparison
            // checks both which rows a filter keeps and how they are sorted.
            return Regex.Matches(c.Html, "<td>(" + prefix + "[^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static void Alerted(AdminClient c, string message)
        {
            // Matches only the start of the linkUrl call, so the message is checked whatever
            // target page follows it.
            Assert.Contains("linkUrl(\"" + message, c.Html);
        }

        [Fact]
        public void CarVerifySettingIsAddedListedAndEdited()
        {
            var c = site.Client().Login();
            c.Get("/admin/user/car_verify/carverify_edit.aspx?action=add");
            // Areas and car types are posted by name; the page stores the areas as comma-separated
            // city ids and the car type as its id.
            c.Post("hfArea", "八城甲,八城乙", "hfCar", "八型甲", "txtStar", "2025-01-01", "txtEnd", "2025-12-31", "rbLock", "1", "Instration", "车贴说明8", "btnSubmit", "x");
            Alerted(c, "保存成功！");
            // The end date 2025-12-31 is stored as an endValidateTime whose date is 2026-01-01.
            Assert.Equal("880101,880102|" + CarA + "|2026-01-01", site.Scalar("select concat(areaId, '|', carTypeId, '|', date(endValidateTime)) from DriverValidateSetting where remorks='车贴说明8'"));
            c.Get("/admin/user/car_verify/carverify_list.aspx");
            // The area cell lists the names with a trailing comma.
            Assert.Contains("<td>八城甲,八城乙,</td>", c.Html);
            Assert.Contains("<td>八型甲</td>", c.Html);

            string id = site.Scalar("select id from DriverValidateSetting where remorks='车贴说明8'").ToString();
            c.Get("/admin/user/car_verify/carverify_edit.aspx?action=edit&id=" + id);
            Assert.Equal("八城甲,八城乙,", c.Value("hfArea"));
            c.Post("hfArea", "八城甲", "hfCar", "八型乙", "txtStar", "2025-02-01", "txtEnd", "2025-02-28", "rbLock", "0", "Instration", "车贴改8", "btnSubmit", "x");
            Alerted(c, "保存成功！");
            // rbLock 0 is saved as status 0.
            Assert.Equal("880101|" + CarB + "|0", site.Scalar("select concat(areaId, '|', carTypeId, '|', status) from DriverValidateSetting where remorks='车贴改8'"));
            // Saving an edit leaves no row under the old id, so the edited setting is looked up by
            // its new remark.
            Assert.Equal(0L, site.Scalar("select count(*) from DriverValidateSetting where id=@p0", id));
        }

        [Fact]
        public void CarVerifySettingRefusesAnAreaAndCarTypeAlreadySet()
        {
            // An existing setting covers cities 880101 and 880102 for CarC.
            site.Execute("insert into DriverValidateSetting (id, areaId, carTypeId, status, remorks, createTime) values (uuid(), '880101,880102', @p0, 1, '已有8', now())", CarC);
            var c = site.Client().Login();
            c.Get("/admin/user/car_verify/carverify_edit.aspx?action=add");
            // 八城乙 (880102) together with 八型丙 (CarC) overlaps the existing setting on one pair,
            // which is enough to refuse the whole add.
            c.Post("hfArea", "八城乙", "hfCar", "八型乙,八型丙", "txtStar", "2025-01-01", "txtEnd", "2025-12-31", "Instration", "重复8", "btnSubmit", "x");
            Alerted(c, "您选择的地区和车型已经重复");
            Assert.Equal(0L, site.Scalar("select count(*) from DriverValidateSetting where remorks='重复8'"));
            // An edit into a pairing already set keeps the setting as it was.
            string own = Guid.NewGuid().ToString();
            site.Execute("insert into DriverValidateSetting (id, areaId, carTypeId, status, remorks, createTime) values (@p0, '880103', @p1, 1, '自有8', now())", own, CarA);
            c.Get("/admin/user/car_verify/carverify_edit.aspx?action=edit&id=" + own);
            c.Post("hfArea", "八城乙", "hfCar", "八型丙", "txtStar", "2025-01-01", "txtEnd", "2025-12-31", "Instration", "改重复8", "btnSubmit", "x");
            Alerted(c, "您选择的地区和车型已经重复");
            // The refused edit leaves both the area and the remark unchanged.
            Assert.Equal("880103|自有8", site.Scalar("select concat(areaId, '|', remorks) from DriverValidateSetting where id=@p0", own));
        }

        [Fact]
        public void ReviewingTheStickerPhotoStoresTheRemarkMessagesAndAwardsOncePerMonth()
        {
            string agreed = Driver("审核师傅甲", "八城丙", 883, set: "baseInfoStatus=1"), refused = Driver("审核师傅乙", "八城丙", 883, set: "baseInfoStatus=1");
            // The agreed driver has an older record (40 days back) and a current one; the review
            // writes its remark only on the newest.
            site.Execute("insert into DriverValidateHistoryRecord (id, driverId, status, insertTime) values (uuid(), @p0, 1, now() - interval 40 day), (uuid(), @p0, 1, now()), (uuid(), @p1, 1, now())", agreed, refused);
            // The verification window (now ± 10 days) and the award of 300 match the drivers' area
            // 880103 and car type CarC (code 883).
            site.Execute("insert into DriverValidateSetting (id, areaId, carTypeId, startValidateTime, endValidateTime, status, createTime) values (uuid(), '880103', @p0, now() - interval 10 day, now() + interval 10 day, 1, now())", CarC);
            site.Execute("insert into DriverAwardSettting (id, areaId, carTypeId, awardAmount, status, createTime) values (uuid(), '880103', @p0, 300, 1, now())", CarC);
            var c = site.Client().Login();
            // Two approvals in the same month each send a message, but only the first gives an
            // award.
            for (int i = 0; i < 2; i++)
            {
                c.Get("/admin/user/car_verify/verify_agree.aspx?id=" + agreed);
                c.Post("txtThemResult", "照片清楚", "btnTuresh", "x");
                Assert.Contains("已将消息发送至司机！", c.Html);
            }
            Assert.Equal("照片清楚", site.Scalar("select remorks from DriverValidateHistoryRecord where driverId=@p0 order by insertTime desc limit 1", agreed));
            Assert.Equal(DBNull.Value, site.Scalar("select remorks from DriverValidateHistoryRecord where driverId=@p0 order by insertTime limit 1", agreed));
            Assert.Equal(2L, site.Scalar("select count(*) from Message where userId=@p0 and title like '%验证现已通过%'", agreed));
            // The first award of a driver is prorated over the days left in the month; a second one in the month is not given.
            int days = (DateTime.Now.AddDays(-DateTime.Now.Day + 1).Date.AddMonths(1).AddSeconds(-1) - DateTime.Now).Days;
            // One award record, 10 per remaining day, with the area name 八城丙 as its remark.
            Assert.Equal("1|" + (10m * days).ToString("0.00") + "|八城丙", site.Scalar("select concat(count(*), '|', max(awardAmount), '|', max(remark)) from DriverAwardRecord where userId=@p0", agreed));

            c.Get("/admin/user/car_verify/verify_disagree.aspx?id=" + refused);
            c.Post("txtThemResult", "没有按样图拍", "btnTuresh", "x");
            Assert.Equal("没有按样图拍", site.Scalar("select remorks from DriverValidateHistoryRecord where driverId=@p0", refused));
            Assert.Equal(1L, site.Scalar("select count(*) from Message where userId=@p0 and title like '%审核暂不通过%' and content='没有按样图拍'", refused));
            // A refusal stores the remark and sends it as the message content, but makes no award.
            Assert.Equal(0L, site.Scalar("select count(*) from DriverAwardRecord where userId=@p0", refused));
        }

        [Fact]
        public void StickerBonusIsAddedSearchedAndARepeatRefused()
        {
            var c = site.Client().Login();
            c.Get("/admin/user/car_verify/verifybond_list.aspx");
            c.Post("ddlOpenCity", "880101", "ddlOpenCar", CarA, "txtKey", "120", "btnAdd", "x");
            Alerted(c, "保存成功!");
            // Each add starts from a freshly loaded list page.
            c.Get("/admin/user/car_verify/verifybond_list.aspx");
            c.Post("ddlOpenCity", "880102", "ddlOpenCar", CarB, "txtKey", "80", "btnAdd", "x");
            c.Get("/admin/user/car_verify/verifybond_list.aspx");
            c.Post("ddlOpenCity", "880101", "ddlOpenCar", CarA, "txtKey", "60", "btnAdd", "x");
            // A second setting for the same city and car type is refused, whatever the amount.
            Alerted(c, "添加信息已经存在，不可以重复添加!");
            Assert.Equal(1L, site.Scalar("select count(*) from DriverAwardSettting where areaId='880101' and carTypeId=@p0", CarA));
            c.Get("/admin/user/car_verify/verifybond_list.aspx");
            c.Post("ddlOpenCity", "880103", "ddlOpenCar", CarA, "txtKey", "", "btnAdd", "x");
            Alerted(c, "请输入正确的金额!");
            Assert.Equal(0L, site.Scalar("select count(*) from DriverAwardSettting where areaId='880103' and carTypeId=@p0", CarA));
            c.Get("/admin/user/car_verify/verifybond_list.aspx");
            // With the empty Guid as the car, the search narrows by city alone: 八城乙 shows and 八城甲
            // does not.
            c.Post("ddlOpenCity", "880102", "ddlOpenCar", Guid.Empty.ToString(), "txtKey", "", "btnSearch", "x");
            Assert.Contains("<td>八城乙</td>", c.Html);
            Assert.DoesNotContain("<td>八城甲</td>", c.Html);
        }

        [Fact]
        public void OrderBonusSettingsAreListed()
        {
            site.Execute("insert into DriverOrderAwardSetting (id, areaId, carTypeId, finishedOrderCount, awardAmount, status, remorks, createTime) values (uuid(), 880102, @p0, 50, 200, 1, '满五十单8', now())", CarB);
            var c = site.Client().Login();
            c.Get("/admin/user/car_verify/orderbond_list.aspx");
            // The row shows city name, car type name, order count, the amount with two decimals,
            // and 启用 for status 1.
            Assert.Matches("<td>八城乙</td>\\s*<td>八型乙</td>\\s*<td>50</td>\\s*<td>200.00</td>\\s*<td>启用</td>\\s*<td>满五十单8</td>", c.Html);
        }

        [Fact]
        public void DriverListFiltersSortsAndExports()
        {
            string tel = Tel();
            Driver("列表八甲", set: "totalAmount=500, baseInfoStatus=1", tel: tel);
            Driver("列表八乙", "八城乙", 882, set: "totalAmount=900");
            Driver("列表八丙", set: "totalAmount=100, createTime='2019-06-01'");
            var c = site.Client().Login();
            c.Get("/admin/user/driver_list.aspx");
            Assert.Contains("btnExport", c.Html);
            // Sort option 1 orders by totalAmount, largest first: 900, 500, 100.
            c.Post("txtKey", "列表八", "ddlDriverOrderCounts", "1", "btnSearch", "x");
            Assert.Equal(new[] { "列表八乙", "列表八甲", "列表八丙" }, Names(c, "列表八"));
            c.Post("txtKey", "列表八", "ddlDriverOrderCounts", "2", "btnSearch", "x");
            // Option 2 gives the reverse order for these three drivers.
            Assert.Equal(new[] { "列表八丙", "列表八甲", "列表八乙" }, Names(c, "列表八"));
            c.Post("txtKey", "列表八", "ddlBaseInfoStatus", "1", "btnSearch", "x");
            Assert.Equal(new[] { "列表八甲" }, Names(c, "列表八"));
            // hfCity 880102 keeps only the driver whose city is 八城乙; the base-info filter is reset
            // with -1.
            c.Post("txtKey", "列表八", "hfCity", "880102", "ddlBaseInfoStatus", "-1", "btnSearch", "x");
            Assert.Equal(new[] { "列表八乙" }, Names(c, "列表八"));
            // Car code 881 with the dates 2019-05-01 to 2019-06-01 keeps 丙, created at midnight on
            // the end day, so the end date is inclusive.
            c.Post("txtKey", "列表八", "hfCity", "", "ddlCarType", "881", "txtStar", "2019-05-01", "txtEnd", "2019-06-01", "btnSearch", "x");
            Assert.Equal(new[] { "列表八丙" }, Names(c, "列表八"));
            // A plain GET of another page keeps the last search filters.
            c.Get("/admin/user/driver_list.aspx?page=1");
            Assert.Equal(new[] { "列表八丙" }, Names(c, "列表八"));
            c.Post("txtKey", "列表八甲", "ddlCarType", "-1", "btnExport", "x");
            // The export is a binary workbook carried in Html; "Workbook" appears in it as UTF-16
            // text.
            Assert.Contains("W\0o\0r\0k\0b\0o\0o\0k", c.Html);
            Assert.Contains(tel, c.Html);

            // The export holds every matching driver, whatever page size the list remembers.
            for (int i = 0; i < 11; i++)
            {
                Driver("导出八" + i);
            }
            c.Get("/admin/user/driver_list.aspx?pageSize=10");
            // With the list set to 10 per page, the sheet still holds all 11 matching drivers
            // after the header row.
            Assert.Equal(11, Xls.Sheet(c.Download("txtKey", "导出八", "ddlCarType", "-1", "btnExport", "x")).Skip(1).Count());
            // An admin tied to a city exports only that city's drivers, as his list shows.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) values (1, 1, 'areaadmin8', sha2(concat('pass', 's'), 256), 's', '八城乙经理', 0, now(), '八城乙')");
            Driver("区域导出八", "八城乙");
            var area = site.Client().Login("areaadmin8", "pass", "八城乙经理");
            area.Get("/admin/user/driver_list.aspx");
            // Every 导出八 driver matches the keyword, yet this admin's export holds only the one in
            // his area; the first column is the name.
            Assert.Equal(new[] { "区域导出八" }, Xls.Sheet(area.Download("txtKey", "导出八", "ddlCarType", "-1", "btnExport", "x")).Skip(1).Select(r => r[0]));
        }

        [Fact]
        public void ARoleWithTheDriverListRightSeesOnlySfCarsAndNoExport()
        {
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (8, 2, 'sfclerk8', sha2(concat('sf-pass', 's8'), 256), 's8', '顺丰职员八', 0, now())");
            // Role 8 gets only the View right on driver_list.
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (8, 'driver_list', 'View')");
            // The car code is looked up by the type name 顺丰车, so 甲 gets that type and 乙 keeps the
            // default 881.
            Driver("顺丰八甲", carType: Convert.ToInt32(site.Scalar("select code from CarTypeDictionary where name='顺丰车'")));
            Driver("顺丰八乙");
            var c = site.Client().Login("sfclerk8", "sf-pass", "顺丰职员八");
            c.Get("/admin/user/driver_list.aspx");
            c.Post("txtKey", "顺丰八", "btnSearch", "x");
            Assert.Equal(new[] { "顺丰八甲" }, Names(c, "顺丰八"));
            Assert.DoesNotContain("btnExport", c.Html);
            Assert.DoesNotContain("ddlCarType", c.Html);
        }

        /// <summary>
        /// Saves driver_edit with the text inputs a browser always sends, then the given fields.
        /// </summary>
        private static void Save(AdminClient c, params string[] fields)
        {
            // The three default text inputs come first, then the given fields, then the submit
            // button.
            c.Post(new[] { "settleCount", "0", "txtFreeSnap", "0", "txtFreeSnap2", "0" }.Concat(fields).Concat(new[] { "btnSubmit", "x" }).ToArray());
        }

        [Fact]
        public void DriverEditSavesStatusesListsAndJobChecks()
        {
            string id = Driver("编辑八师傅", set: "baseInfoStatus=3");
            // Fixed id so that jobcheckStr can name this job check as "id|status,".
            site.Execute("insert into UserDriverJobCheck (id, userid, status, createTime) values ('8b000000-0000-0000-0000-000000000001', @p0, 3, now())", id);
            site.Execute("insert into [Order] (id, orderNo, businessId, status, totalAmount, createTime) values (uuid(), 'ED8ORDER', @p0, 0, 88, now())", id);
            site.Execute("insert into Message (id, title, content, messageType, userId, createTime) values (uuid(), '旧消息八', '内容', 4, @p0, now())", id);
            var c = site.Client().Login();
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            Assert.Contains("ED8ORDER", c.Html);
            Assert.Contains("旧消息八", c.Html);
            Save(c, "txtDriverName", "编辑八师傅改", "txtPwd", "new-pass", "rbStatus", "1", "rbQuality", "1", "rbBaseInfoStatus", "1", "txtBaseInfoStatus", "资料齐全八",
                "rbBondStatus", "1", "cbxUpdateBondStatus", "on", "rbTrainStatus", "1", "rbAddWhiteList", "1", "carvarifyState", "2", "txtFreeSnap", "3",
                "jobcheckStr", "8b000000-0000-0000-0000-000000000001|1,");
            Alerted(c, "修改信息成功！");
            // Expected, in order: new name, status 1, quality 1, base info 1, failed type 4, bond
            // 1, train 1, validateStatus 2 from carvarifyState, free snaps 3, VIP 1.
            Assert.Equal("编辑八师傅改|1|1|1|4|1|1|2|3|1", site.Scalar("select concat(name, '|', status, '|', DriverQuality, '|', baseInfoStatus, '|', auditFaildType, '|', bondStatus, '|', trainStatus, '|', validateStatus, '|', FreeSnapCount, '|', isVIPUser) from UserBusiness where id=@p0", id));
            // The new password is stored as sha2 of itself plus the row's salt.
            Assert.Equal(1L, Convert.ToInt64(site.Scalar("select pwd=sha2(concat('new-pass', salt), 256) from UserBusiness where id=@p0", id)));
            Assert.Equal(1L, site.Scalar("select count(*) from SpecialUser where userId=@p0 and type=1", id));
            // Job check status 1 is saved with the message 审核通过.
            Assert.Equal("1|审核通过", site.Scalar("select concat(status, '|', statusMsg) from UserDriverJobCheck where userid=@p0", id));
            Assert.Equal(1L, site.Scalar("select count(*) from ManagerLog where action_type='Edit' and content_key=@p0", id));
            // The base-info text becomes the title of a message to the driver.
            Assert.Equal(1L, site.Scalar("select count(*) from Message where userId=@p0 and title='资料齐全八'", id));
            // A whitelisted driver put on the blacklist is added to it.
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            // Bond status 1 is posted without the update tick, which is accepted here because the
            // bond is already 1.
            Save(c, "txtDriverName", "编辑八师傅改", "rbBondStatus", "1", "rbAddBlackList", "1");
            Assert.Equal(1L, site.Scalar("select count(*) from SpecialUser where userId=@p0 and type=2", id));
        }

        [Fact]
        public void DriverEditRefusesAFailedAuditWithoutTypeAndAnUntickedBondChange()
        {
            string id = Driver("拒存八师傅", set: "baseInfoStatus=3");
            var c = site.Client().Login();
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            // Failed base info (2) with no failed type (-1) is refused.
            Save(c, "txtDriverName", "不该保存", "rbBaseInfoStatus", "2", "ddlFaildType", "-1");
            Alerted(c, "请选择不通过类型！");
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            // Changing bond status from 0 to 1 without ticking cbxUpdateBondStatus is refused.
            Save(c, "txtDriverName", "不该保存", "rbBondStatus", "1");
            Alerted(c, "正在更新司机信息,请重新编辑保证金状态！");
            // Neither refused save changed the name or the statuses.
            Assert.Equal("拒存八师傅|3|0", site.Scalar("select concat(name, '|', baseInfoStatus, '|', bondStatus) from UserBusiness where id=@p0", id));
        }

        [Fact]
        public void DriverEditDeductsBalanceAndBondAndRefundsTheFeeWithinTheirLimits()
        {
            // Balance 100, bond paid, and the certification fee paid; BargainLog holds a bond of
            // 500 (type 0) and a fee of 99 (type 6).
            string id = Driver("扣款八师傅", set: "totalBalance=100, bondStatus=1, SettledStatus=1");
            site.Execute("insert into BargainLog (id, userId, bargainType, amount, insertTime) values (uuid(), @p0, 0, 500, now()), (uuid(), @p0, 6, 99, now())", id);
            var c = site.Client().Login();
            string page = "/admin/user/driver_edit.aspx?id=" + id;
            c.Get(page);
            c.Post("txtMinus", "", "btnMinus", "x");
            Alerted(c, "请填写扣减金额！");
            c.Get(page);
            // 180 exceeds the balance of 100.
            c.Post("txtMinus", "180", "btnMinus", "x");
            Alerted(c, "用户余额不足！");
            c.Get(page);
            c.Post("txtMinus", "30", "txtReason", "违规八", "btnMinus", "x");
            Alerted(c, "扣款成功！");
            // Deducting 30 leaves 70, logged with the reason.
            Assert.Equal("30.00|70.00|违规八", site.Scalar("select concat(amount, '|', totalBalance, '|', remark) from AccountLog where userId=@p0", id));
            c.Get(page);
            // 600 exceeds the bond of 500.
            c.Post("txtMinus", "600", "btnBondMinus", "x");
            Alerted(c, "用户保证金余额不足！");
            c.Get(page);
            c.Post("txtMinus", "200", "txtReason", "损坏八", "btnBondMinus", "x");
            Alerted(c, "保证金扣除成功！");
            // Deducting 200 from the bond of 500 leaves 300 in the type 0 row.
            Assert.Equal(300m, site.Scalar("select amount from BargainLog where userId=@p0 and bargainType=0", id));
            c.Get(page);
            // A refund must equal the fee paid (99); 50 is refused.
            c.Post("txtMinus", "50", "btnSettleMinus", "x");
            Alerted(c, "金额有误，请核对后尝试！");
            c.Get(page);
            c.Post("txtMinus", "99", "txtReason", "退费八", "btnSettleMinus", "x");
            Alerted(c, "认证费退款成功！");
            // The refund adds 99 to the balance (70 + 99 = 169) and clears SettledStatus.
            Assert.Equal("169.00|0", site.Scalar("select concat(totalBalance, '|', SettledStatus) from UserBusiness where id=@p0", id));
            Assert.Equal(99m, site.Scalar("select amount from BargainLog where userId=@p0 and bargainType=7", id));
            c.Get(page);
            c.Post("txtMinus", "99", "btnSettleMinus", "x");
            // With SettledStatus now 0, a second refund is refused.
            Alerted(c, "未缴纳认证费！");
            // One message for each successful deduction or refund: three.
            Assert.Equal(3L, site.Scalar("select count(*) from Message where userId=@p0 and title in ('系统扣款', '保证金扣款', '系统退认证费')", id));
        }

        [Fact]
        public void DriverEditDeregistersUnbindsTheAccountAndClearsSms()
        {
            string tel = Tel(), id = Driver("注销八师傅", tel: tel);
            site.Execute("insert into UserBank (id, userId, userType, bankName, bankNo, nickName, createTime) values (uuid(), @p0, 2, '支付宝', '2088123456789012', '八的支付宝', now())", id);
            // A second sms row with another number checks that clearing removes only this driver's
            // rows.
            site.Execute("insert into sms (id, tel, content, createTime) values (uuid(), @p0, '123456', now()), (uuid(), '13000000008', '654321', now())", tel);
            var c = site.Client().Login();
            // action=show opens the page read-only, without the submit button.
            c.Get("/admin/user/driver_edit.aspx?id=" + id + "&action=show");
            Assert.DoesNotContain("btnSubmit", c.Html);
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            // The bound account is shown by its nickname.
            Assert.Equal("八的支付宝", c.Value("BondAccount"));
            c.Post("txtRemoveAccount", "账户异常", "btnRemoveAccount", "x");
            Alerted(c, "解除绑定成功！");
            Assert.Equal(0L, site.Scalar("select count(*) from UserBank where userId=@p0", id));
            Assert.Equal(1L, site.Scalar("select count(*) from Message where userId=@p0 and title='您的账户解除绑定'", id));
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            c.Post("Button1", "x");
            Alerted(c, "清除成功！");
            // Clearing removed the driver's sms and kept the other number's.
            Assert.Equal("0|1", site.Scalar("select concat(sum(tel=@p0), '|', sum(tel='13000000008')) from sms", tel));
            c.Get("/admin/user/driver_edit.aspx?id=" + id);
            Save(c, "rbZhuxiao", "1");
            // Deregistering appends "zhuxiao" to the phone number.
            Assert.Equal(tel + "zhuxiao", site.Scalar("select tel from UserBusiness where id=@p0", id));
        }

        [Fact]
        public void VipDriverListShowsOnlyVipDriversSortedAndFilteredByCompleteRate()
        {
            Driver("会员八甲", set: "isVIPUser=1, completeRate=0.9, yearFiveStarRate=0.2");
            Driver("会员八乙", set: "isVIPUser=1, completeRate=0.4, yearFiveStarRate=0.7, FreeSnapCount=2");
            Driver("会员八丙", set: "isVIPUser=0, completeRate=0.6");
            var c = site.Client().Login();
            c.Get("/admin/user/drivervip_list.aspx");
            // Only VIP drivers are listed; option 3 puts 甲 (completeRate 0.9) before 乙 (0.4).
            c.Post("txtKey", "会员八", "ddlWorkerOrderCounts", "3", "btnSearch", "x");
            Assert.Equal(new[] { "会员八甲", "会员八乙" }, Names(c, "会员八"));
            c.Post("txtKey", "会员八", "ddlWorkerOrderCounts", "5", "btnSearch", "x");
            // Option 5 puts 乙 first.
            Assert.Equal(new[] { "会员八乙", "会员八甲" }, Names(c, "会员八"));
            // The 50–100 range keeps 甲 at 0.9 and drops 乙 at 0.4.
            c.Post("txtKey", "会员八", "ddlWorkerOrderCounts", "0", "txtNum", "50", "txtNum2", "100", "btnSearch", "x");
            Assert.Equal(new[] { "会员八甲" }, Names(c, "会员八"));
            // With the range cleared, ticking cbvip leaves only 乙, the one of the two with
            // FreeSnapCount set.
            c.Post("txtKey", "会员八", "txtNum", "", "txtNum2", "", "cbvip", "on", "btnSearch", "x");
            Assert.Equal(new[] { "会员八乙" }, Names(c, "会员八"));
        }

        [Fact]
        public void FreezingAndUnfreezingADriver()
        {
            string tel = Tel(), id = Driver("冻结八师傅", tel: tel);
            var c = site.Client().Login();
            c.Get("/admin/user/promot_tip.aspx?id=" + id);
            c.Post("FreezTimeSelect", "0", "selNote", "0", "txtFreezResult", "未选时长", "btnTuresh", "x");
            // With no duration chosen, no block record is written.
            Assert.Equal(0L, site.Scalar("select count(*) from UserBlockRecord where userid=@p0", id));
            c.Get("/admin/user/promot_tip.aspx?id=" + id);
            c.Post("FreezTimeSelect", "6", "selNote", "0", "txtFreezResult", "多次爽约", "btnTuresh", "x");
            // Six days are stored as an interval of 144 (6 × 24); the driver is blocked, and the
            // record holds the operator and status 0.
            Assert.Equal("1|144|admin|0", site.Scalar("select concat(u.isBlock, '|', r.interval, '|', r.managerUser, '|', r.status) from UserBlockRecord r join UserBusiness u on u.id=r.userid where r.userid=@p0", id));
            // The notice title is the driver's name followed by 师傅, and the intro names the number
            // of days.
            Assert.Equal(1L, site.Scalar("select count(*) from Noticetbl where title='冻结八师傅师傅' and intro='因不遵守平台规定，被冻结6天。' and userType=2"));

            c.Get("/admin/user/promot_them.aspx?id=" + id);
            c.Post("txtThemResult", "", "btnTuresh", "x");
            Alerted(c, "解冻原因不能为空！");
            // An empty unfreeze reason is refused and the driver stays blocked.
            Assert.Equal(true, site.Scalar("select isBlock from UserBusiness where id=@p0", id));
            c.Get("/admin/user/promot_them.aspx?id=" + id);
            c.Post("txtThemResult", "已改正", "btnTuresh", "x");
            // Unfreezing clears isBlock, marks the record 1 and stores the reason as remarks.
            Assert.Equal("0|1|已改正", site.Scalar("select concat(u.isBlock, '|', r.status, '|', r.remarks) from UserBlockRecord r join UserBusiness u on u.id=r.userid where r.userid=@p0", id));
            // The SMS is read from the outbox file the site writes in App_Data.
            Assert.Contains(File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "sms-outbox.txt")), l => l.Contains(tel) && l.Contains("已解冻"));
            Assert.Equal(1L, site.Scalar("select count(*) from Message where userId=@p0 and title like '%现已解冻%' and content='已改正'", id));
        }

        [Fact]
        public void DriverMsgPushesToTheDevicesOfTheCitysDrivers()
        {
            Driver("推送八甲", "推送城八", set: "mobileId='m8-1'");
            Driver("推送八乙", "推送城八", set: "mobileId='m8-2'");
            // This driver has no device id and is not pushed to.
            Driver("推送八丙", "推送城八", set: "mobileId=''");
            var c = site.Client().Login();
            c.Get("/admin/user/driverMsg.aspx?id=" + Uri.EscapeDataString("推送城八"));
            c.Post("txtFreezResult", "今晚暴雨八", "btnTuresh", "x");
            string line = File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "jpush-outbox.txt")).Last(l => l.Contains("今晚暴雨八"));
            // The line carries two device ids in either order, since their order is not fixed.
            Assert.Matches("\t2\t(m8-1,m8-2|m8-2,m8-1)\t120\tTrue\t今晚暴雨八", line);
        }

        [Fact]
        public void DriverBonusListTotalsAMonthByDriverAndExports()
        {
            string tel = Tel(), a = Driver("奖励八甲", tel: tel), b = Driver("奖励八乙", "八城乙");
            site.Execute("insert into DriverBonus (id, userId, orderNo, evaluateStar, amount, finishedTime) values (uuid(), @p0, 'B1', 5, 10, '2019-05-05'), (uuid(), @p0, 'B2', 4, 15, '2019-05-06'), (uuid(), @p1, 'B3', 5, 8, '2019-05-07'), (uuid(), @p0, 'B4', 5, 99, '2019-06-01')", a, b);
            var c = site.Client().Login();
            c.Get("/admin/user/driverBonus_list.aspx");
            c.Post("txtStar", "2019-05", "txtKey", "奖励八", "btnSearch", "x");
            // For May, 甲 has two bonuses (one with five stars) totalling 25.00; the June one is
            // left out.
            Assert.Contains("<td>奖励八甲</td><td>" + tel + "</td><td>八城甲</td><td>2</td><td>1</td><td>25.00</td>", c.Html);
            Assert.Contains("<td>奖励八乙</td>", c.Html);
            // The area filter applies only with isCheckArea ticked; 880102 keeps 乙.
            c.Post("txtStar", "2019-05", "txtKey", "奖励八", "isCheckArea", "on", "hfCity", "880102", "btnSearch", "x");
            Assert.Equal(new[] { "奖励八乙" }, Names(c, "奖励八"));
            c.Post("txtStar", "2019-05", "txtKey", "奖励八甲", "btnExport", "x");
            Assert.Contains(tel, c.Html);
            // Paging keeps the last search, which was narrowed to 甲 by the export post.
            c.Get("/admin/user/driverBonus_list.aspx?page=1");
            Assert.Equal(new[] { "奖励八甲" }, Names(c, "奖励八"));
        }

        [Fact]
        public void DriverRankingOrdersAndTotals()
        {
            site.Execute("insert into DriverRanking (id, driverName, areaName, finishOrderCount, fiveStarOrderCount, orderSalary, insertTime) values (uuid(), '排行八甲', '八城甲', 5, 1, 300, '2019-03-01'), (uuid(), '排行八乙', '八城甲', 2, 2, 500, '2019-03-02'), (uuid(), '排行八丙', '八城乙', 3, 3, 100, '2019-03-03')");
            var c = site.Client().Login();
            c.Get("/admin/user/driverranking_list.aspx");
            c.Post("txtKey", "排行八", "ddlOrderType", "1", "btnSearch", "x");
            // Option 1 sorts by finished orders (5, 3, 2); the totals cover all three rows: 10
            // orders and 900.00.
            Assert.Equal(new[] { "排行八甲", "排行八丙", "排行八乙" }, Names(c, "排行八"));
            Assert.Equal("10", c.Text("allordercount"));
            Assert.Equal("900.00", c.Text("allamount"));
            c.Post("txtKey", "排行八", "ddlOrderType", "3", "txtStar", "2019-03-02", "txtEnd", "2019-03-03", "btnSearch", "x");
            // The dates 03-02 to 03-03 drop 甲; option 3 puts 乙 (salary 500) before 丙 (100).
            Assert.Equal(new[] { "排行八乙", "排行八丙" }, Names(c, "排行八"));
            c.Post("txtKey", "排行八", "ddlOrderType", "2", "txtStar", "", "txtEnd", "", "isCheckArea", "on", "hfCity", "880101", "btnSearch", "x");
            Assert.Equal(new[] { "排行八乙", "排行八甲" }, Names(c, "排行八"));
            // Area 880101 keeps 甲 and 乙, so the order total becomes 5 + 2 = 7.
            Assert.Equal("7", c.Text("allordercount"));
        }

        [Fact]
        public void DriverWorkSettingsAreListed()
        {
            string id = Driver("出车八师傅");
            site.Execute("insert into DriverWorkSetting (id, userId, startTime, endTime, status, createTime) values (uuid(), @p0, '07:58', '18:08', 1, now())", id);
            var c = site.Client().Login();
            c.Get("/admin/user/driverworksetting_list.aspx");
            // The second cell is a number whose value is not checked.
            Assert.Matches("<td>出车八师傅</td><td>\\d+</td><td>07:58</td><td>18:08</td><td>启用</td>", c.Html);
        }

        [Fact]
        public void HeatMapWritesTheOrderPointsAndCentreForTheFilters()
        {
            // The area row gives selCity a city to choose.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 880108, '热力城八', 1)");
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, areaName, StartAddressesLng, StartAddressesLat, createTime) values (uuid(), 'HM81', 1, '热力城八', 118.1, 38.1, '2019-03-01'), (uuid(), 'HM82', 1, '热力城八', 118.1, 38.1, '2019-03-02'), (uuid(), 'HM83', 2, '热力城八', 118.2, 38.2, '2019-04-02')");
            var c = site.Client().Login();
            c.Get("/admin/user/heatMap.aspx");
            c.Post("txtStar", "2019-03-01", "txtEnd", "2019-03-31", "selOrdertype", "0", "selCity", "热力城八");
            // The two March orders at the same point are merged into one entry with count 2; the
            // April order is outside the dates.
            Assert.Contains("var driverLocation = [{\"lng\":118.100000,\"lat\":38.100000,\"count\":2}];", c.Html);
            Assert.Equal("118.100000,38.100000", c.Text("center"));
            c.Post("txtStar", "", "txtEnd", "", "selOrdertype", "2", "selCity", "热力城八");
            // With the dates cleared, type 2 keeps only the April order.
            Assert.Contains("var driverLocation = [{\"lng\":118.200000,\"lat\":38.200000,\"count\":1}];", c.Html);
        }
    }
}
