using System;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The row links of the lists that send an admin_ajax.ashx action no other page sends:
    /// each is read from the page, called as its act(...) does, and the row is checked.
    /// </summary>
    [Collection("site")]
    public class ActionLinkTests
    {
        private readonly SiteFixture site;
        private readonly AdminClient admin;

        /// <summary>
        /// xUnit makes a new instance for each case, so every case logs in with its own client.
        /// </summary>
        public ActionLinkTests(SiteFixture site)
        {
            this.site = site;
            admin = site.Client().Login();
        }

        // page, the row ({0}: its key, a new id; "n ": a new number, "c ": a seeded city), the action, a query of the row after the call, its answer
        [Theory]
        [InlineData("user/shipper_list.aspx", "insert into UserShipper (id, name, createTime) values ({0}, '链接货主', now())", "lockuser", "select isLock+0 from UserShipper where id={0}", "1")]
        [InlineData("user/driver_list.aspx", "insert into UserBusiness (id, name, createTime) values ({0}, '链接司机', now())", "lockdrivercontact", "select isLock+0 from UserBusiness where id={0}", "1")]
        [InlineData("user/worker_list.aspx", "insert into UserWorker (id, name, createTime) values ({0}, '链接工人', now())", "lockcontact", "select isLock+0 from UserWorker where id={0}", "1")]
        [InlineData("user/workerBlock_list.aspx", "insert into UserWorker (id, name, isBlock, createTime) values ({0}, '链接工人', 1, now())", "lockcontact", "select isLock+0 from UserWorker where id={0}", "1")]
        [InlineData("user/workervip_list.aspx", "insert into UserWorker (id, name, isVIPUser, createTime) values ({0}, '链接工人', 1, now())", "lockcontact", "select isLock+0 from UserWorker where id={0}", "1")]
        [InlineData("user/workervipExpire_list.aspx", "insert into UserWorker (id, name, isVIPUser, createTime) values ({0}, '链接工人', 1, now())", "lockcontact", "select isLock+0 from UserWorker where id={0}", "1")]
        [InlineData("user/workerpic_list.aspx", "insert into UserWorker (id, name, ImgHealthCard, clothesStatus, createTime) values ({0}, '链接工人', 'x', 9, now())", "lockgongfu", "select clothesStatus from UserWorker where id={0}", "1")]
        [InlineData("user/userpartner.aspx", "insert into UserPartner (id, name, createTime) values ({0}, '链接合伙人', now())", "lockuserpartner", "select isLock+0 from UserPartner where id={0}", "1")]
        [InlineData("user/userpartner.aspx", "insert into UserPartner (id, name, createTime) values ({0}, '链接合伙人', now())", "benefituser", "select channelUser from UserPartner where id={0}", "1")]
        [InlineData("user/UserWorkerJob.aspx", "insert into UserWorkerJobCheck (id, userid, workerTypeId, status, createTime) values ({0}, {0}, {0}, 3, now()); insert into UserWorker (id, name, createTime) values ({0}, '链接工人', now()); insert into WorkerTypeDictionary (id, name) values ({0}, '链接工种')", "audit", "select statusMsg from UserWorkerJobCheck where id={0}", "认证通过")]
        [InlineData("user/senddiscount_list.aspx", "insert into PreSendDiscountRecord (id, userId, discountId, status, insertTime) values ({0}, uuid(), uuid(), 0, now())", "senddiscount", "select status from PreSendDiscountRecord where id={0}", "1")]
        [InlineData("user/car_verify/orderbond_list.aspx", "insert into DriverOrderAwardSetting (id, areaId, carTypeId, status, createTime) values ({0}, 0, uuid(), 1, now())", "lockorderbond", "select status from DriverOrderAwardSetting where id={0}", "0")]
        [InlineData("user/car_verify/orderbond_list.aspx", "insert into DriverOrderAwardSetting (id, areaId, carTypeId, status, createTime) values ({0}, 0, uuid(), 1, now())", "orderbond", "select count(*) from DriverOrderAwardSetting where id={0}", "0")]
        [InlineData("user/car_verify/verifybond_list.aspx", "insert into DriverAwardSettting (id, areaId, carTypeId, status, createTime) values ({0}, '0', uuid(), 1, now())", "lockcarverifybond", "select status from DriverAwardSettting where id={0}", "0")]
        [InlineData("user/car_verify/verifybond_list.aspx", "insert into DriverAwardSettting (id, areaId, carTypeId, status, createTime) values ({0}, '0', uuid(), 1, now())", "verifyremove", "select count(*) from DriverAwardSettting where id={0}", "0")]
        [InlineData("user/car_verify/carverify_list.aspx", "insert into DriverValidateSetting (id, status, createTime) values ({0}, 1, now())", "lockcarverify", "select status from DriverValidateSetting where id={0}", "0")]
        [InlineData("user/car_verify/carverify_list.aspx", "insert into DriverValidateSetting (id, status, createTime) values ({0}, 1, now())", "removecarverify", "select count(*) from DriverValidateSetting where id={0}", "0")]
        [InlineData("user/driverworksetting_list.aspx", "insert into DriverWorkSetting (id, userId, status, createTime) values ({0}, uuid(), 1, now())", "removeworkbyid", "select count(*) from DriverWorkSetting where id={0}", "0")]
        [InlineData("other/reminder_list.aspx", "insert into Reminder (id, content, createTime) values (uuid(), {0}, now())", "removebyreminder", "select count(*) from Reminder where content={0}", "0")]
        [InlineData("settings/cityqr_list.aspx", "c update City set isOpenDriverQr=0 where id={0}", "lockcityqr", "select isOpenDriverQr from City where id={0}", "1")]
        [InlineData("settings/cityqr_list.aspx", "c ", "uploadqrimg", "select qr1 from City where id={0}", "/upload/qr/link.png")]
        [InlineData("settings/area_list.aspx", "insert into Area (id, cityId, name, status) values ({0}, 1, '链接城市', 1)", "lockarea", "select status from Area where id={0}", "0")]
        [InlineData("settings/area_list.aspx", "insert into Area (id, cityId, name, status) values ({0}, 1, '链接城市', 1)", "lockmovehouse", "select isOpenMoveHouse from Area where id={0}", "1")]
        [InlineData("settings/area_list.aspx", "insert into Area (id, cityId, name, status) values ({0}, 1, '链接城市', 1)", "removearea", "select count(*) from Area where id={0}", "0")]
        [InlineData("settings/car_list.aspx", "insert into Car (id, name) values ({0}, '链接车辆')", "removecar", "select count(*) from Car where id={0}", "0")]
        [InlineData("settings/package_list.aspx", "insert into Package (id, name, sortid) values ({0}, '链接服务', -99)", "removepackage", "select count(*) from Package where id={0}", "0")]
        [InlineData("other/ad_list.aspx", "insert into Ad (id, title, status, createTime) values ({0}, '链接广告', 1, now())", "pubad", "select status from Ad where id={0}", "2")]
        [InlineData("other/message_list.aspx", "insert into Message (id, title, messageType, createTime) values ({0}, '链接消息', 1, now())", "removemessage", "select count(*) from Message where id={0}", "0")]
        [InlineData("other/orderSetDictionaryInfo_list.aspx?type=1", "insert into OrderDictionary (id, value, type, status, sortId, createTime) values ({0}, '链接原因', 1, 1, -99, now())", "puborderdic", "select status from OrderDictionary where id={0}", "2")]
        [InlineData("other/pushSettings/pusharea_list.aspx", "n insert into CarPushAreaSetting (id, areaId, status, insertTime) values (uuid(), {0}, 1, now())", "removecarareasetting", "select count(*) from CarPushAreaSetting where areaId={0}", "0")]
        [InlineData("other/official/OfficialEventsSetting_list.aspx", "insert into OfficialEventsSetting (id, title, status, createTime) values ({0}, '链接活动', 1, now())", "remnovedofficial", "select count(*) from OfficialEventsSetting where id={0}", "0")]
        [InlineData("other/subjectCenter/subject_list.aspx", "insert into SubjectQuestion (id, content, categoryId, typeId, leavelId, createTime) select {0}, '链接考题', (select min(id) from SubjectCategory), (select min(id) from SubjectType), (select min(id) from SubjectLeavel), now()", "removesubbyquestionid", "select count(*) from SubjectQuestion where id={0}", "0")]
        [InlineData("other/privacyTelNumsManagement/privacyTelNums_list.aspx", "insert into OrderPrivacyPoolSetting (id, telNum, createTime) values ({0}, '17000000099', now())", "privacytelnums", "select count(*) from OrderPrivacyPoolSetting where id={0}", "0")]
        public void RowLinkSendsItsAction(string page, string row, string action, string check, string expected)
        {
            // The key defaults to a new Guid; "c " and "n " rows replace it below.
            string key = Guid.NewGuid().ToString();
            // A space as the second character marks a prefix: "c " takes the lowest level-2 city
            // id, "n " a random number from 900000000 to 999999998. The prefix is cut off before
            // the insert.
            if (row[1] == ' ')
            {
                key = row[0] == 'c' ? Convert.ToString(site.Scalar("select min(id) from City where level=2")) : new Random().Next(900000000, 999999999).ToString();
                row = row.Substring(2);
            }
            // A row of just "c " leaves nothing to run, and the seeded city is used as it is.
            if (row != "")
            {
                // Every {0} becomes the same parameter @p0, so the key is never pasted into the
                // SQL.
                site.Execute(row.Replace("{0}", "@p0"), key);
            }
            admin.Get("/admin/" + page);
            // Finds the act('...') or qr('...') call whose query starts with this action and holds
            // the key anywhere after it. Escaping leaves Guids and digits unchanged. The action
            // goes into the pattern as is, so it must hold no regex characters.
            var link = Regex.Match(admin.Html, @"(act|qr)\('(action=" + action + "&[^']*?" + Uri.EscapeDataString(key) + @"[^']*)'\)");
            Assert.True(link.Success, action + " not on " + page);
            // Group 2 is the whole query. A qr link also needs a qr value; the expected answer is
            // sent as it, so uploadqrimg stores "/upload/qr/link.png" and the check reads it back.
            string query = link.Groups[2].Value + (link.Groups[1].Value == "qr" ? "&qr=" + Uri.EscapeDataString(expected) : "");
            // The handler must answer 操作成功; the row itself is checked next.
            Assert.Contains("操作成功", admin.Get("/admin/ajax/admin_ajax.ashx?" + query));
            // The check takes the same key; Convert.ToString turns a null result into an empty
            // string.
            Assert.Equal(expected, Convert.ToString(site.Scalar(check.Replace("{0}", "@p0"), key)));
        }
    }
}
