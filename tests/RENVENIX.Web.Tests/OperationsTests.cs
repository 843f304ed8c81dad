/*
 * Drives the admin operations pages through a logged-in AdminClient and checks each result twice:
 * once in the rendered HTML and once directly in the database through the fixture's Execute and
 * Scalar calls. Each test seeds or posts rows carrying a random eight-character suffix from U(),
 * so it can find its own rows by title, name or number among rows other tests leave in the shared
 * database. The helpers fit together as follows. List flattens the page's "list" table into text
 * lines. Delete ticks one repeater row and posts the delete link. PostForm sends hidden fields
 * plus repeated names. AddQuestion and Pick build on PostForm for the exam pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using static RENVENIX.Web.Tests.Xls;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The operations pages of src/other: official events, problem orders, device logs, privacy numbers, push settings,
    /// car-sticker rewards, stevedores, exam questions and their city and car sets.
    /// </summary>
    [Collection("site")]
    public class OperationsTests
    {
        /// <summary>
        /// Path prefix of every page under test; each test appends a subfolder and page name.
        /// </summary>
        private const string Other = "/admin/other/";
        /// <summary>
        /// Shared through the "site" collection, so all tests use one database; xUnit runs a
        /// collection's tests one after another, which the ManagerLog "latest row" checks depend
        /// on.
        /// </summary>
        private readonly SiteFixture site;

        public OperationsTests(SiteFixture site)
        {
            this.site = site;
        }

        private string Q(string sql, params object[] args)
        {
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>
        /// First eight hex digits of a new GUID, appended to titles, names and numbers so repeated
        /// runs do not meet each other's rows.
        /// </summary>
        private static string U()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// A full hyphenated GUID string, used as a row id that tests insert and later look up.
        /// </summary>
        private static string Id()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>The text of the page's list table, one line per row.</summary>
        private static string List(AdminClient c)
        {
            // Non-greedy and Singleline, so the match spans lines and stops at the first closing
            // table tag; with no such table the value is "" and List returns "".
            string table = Regex.Match(c.Html, "<table id=\"list\".*?</table>", RegexOptions.Singleline).Value;
            // Skip(1) drops the header row. Each cell's tags become spaces, entities are decoded,
            // and whitespace runs collapse: "<td>a</td><td>b &amp; c</td>" becomes "a b & c". Only
            // rows written exactly as "<tr>" are seen.
            var rows = Regex.Matches(table, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(m => Regex.Replace(HttpUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]+>", " ")), "\\s+", " ").Trim());
            // One line per row joined with "\n", so tests can compare whole lists or split and
            // count rows.
            return string.Join("\n", rows);
        }

        /// <summary>Ticks the repeater row whose hidden id is given and posts the delete link.</summary>
        private static void Delete(AdminClient c, string id)
        {
            // Group 1 captures the row's naming container, for example "rptList$ctl03", taken from
            // the hidden id input whose value equals the given id.
            string row = Regex.Match(c.Html, "name=\"(rptList\\$ctl\\d+)\\$hidId\" value=\"" + id + "\"").Groups[1].Value;
            // Stops the test when the row is not on the current page, instead of posting a delete
            // with nothing ticked.
            Assert.NotEqual("", row);
            // A link-button postback: __EVENTTARGET names btnDelete, and only this row's "$chkId"
            // checkbox is sent as "on".
            c.Post("__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "", row + "$chkId", "on");
        }

        [Fact]
        public void OfficialEventsAreSavedARepeatedTitleIsRefusedAndTickedRowsDeleted()
        {
            string title = "运测活动" + U();
            var c = site.Client().Login();
            c.Get(Other + "official/OfficialEventsSetting_edit.aspx");
            // hfArea carries city names, not codes; the picture id is left empty.
            ArchiveForm.Submit(c, "txtTitle", title, "txtLink", "http://a.example/1", "txtInfo", "/pages/a", "hfArea", "南京市,福州市", "txtPictureId", "",
                "ddladLocation", "4", "ddType", "2", "ddOrderType", "5", "txtSorted", "7", "btnSubmit", "x");
            Assert.Contains("操作成功", c.Html);
            string id = Q("select id from OfficialEventsSetting where title=@p0", title);
            // The fields come back in the order
            // link|link2|areas|location|type|ordertypes|sorted|status: txtInfo lands in link2, and
            // status is 1 without any form field setting it.
            Assert.Equal("http://a.example/1|/pages/a|南京市,福州市|4|2|5|7|1", Q("select concat_ws('|', link, link2, areas, location, type, ordertypes, sorted, status) from OfficialEventsSetting where id=@p0", id));

            c.Get(Other + "official/OfficialEventsSetting_edit.aspx");
            // A second add with the same title must be refused and leave the count at 1.
            ArchiveForm.Submit(c, "txtTitle", title, "txtSorted", "1", "ddladLocation", "1", "ddType", "1", "ddOrderType", "0", "btnSubmit", "x");
            Assert.Contains("说明不能重复", c.Html);
            Assert.Equal("1", Q("select count(*) from OfficialEventsSetting where title=@p0", title));
            // saved again under its own title: no refusal
            c.Get(Other + "official/OfficialEventsSetting_edit.aspx?id=" + id);
            ArchiveForm.Submit(c, "txtLink", "http://a.example/2", "ddladLocation", "4", "ddType", "2", "ddOrderType", "5", "btnSubmit", "x");
            Assert.Equal("http://a.example/2", Q("select link from OfficialEventsSetting where id=@p0", id));

            c.Get(Other + "official/OfficialEventsSetting_list.aspx");
            // Location 4 is shown as 工人端 and status 1 as 上架, while type, order types and sort
            // order appear as raw numbers.
            Assert.Contains(title + " http://a.example/2 /pages/a 南京市,福州市 工人端 2 5 7 上架", List(c));
            Delete(c, id);
            Assert.Equal("0", Q("select count(*) from OfficialEventsSetting where id=@p0", id));
            // The newest ManagerLog row, by id, must be the deletion just made.
            Assert.Equal("删除广告", Q("select remark from ManagerLog order by id desc limit 1"));
        }

        [Fact]
        public void ProblemOrdersKeepTheirRecordAndEachHandlingStep()
        {
            // bare starts with no, so a search by no finds both records; damage is the category id
            // the flow page names 货物损坏.
            string no = "OQ" + U(), bare = no + "B", damage = "a2000000-0000-0000-0000-000000000001";
            var c = site.Client().Login();
            c.Get(Other + "orderQuestion/orderquestion_edit.aspx?orderNo=" + no);
            // The description contains "&" to check how it is stored and shown back.
            c.Post("questionType", damage, "questionStatus", "0", "txtQuestionsInstration", "箱子压坏 & 延误", "txtQuestionsSolve", "已联系司机", "btnSubmit", "x");
            // the second step posts the description back as the browser shows it
            c.Get(Other + "orderQuestion/orderquestion_edit.aspx?orderNo=" + no);
            // Decodes the textarea so the second post resends the text as a browser would, not in
            // its encoded form.
            string shown = HttpUtility.HtmlDecode(Regex.Match(c.Html, "<textarea[^>]*txtQuestionsInstration[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
            Assert.Equal("箱子压坏 & 延误", shown);
            c.Post("questionType", damage, "questionStatus", "1", "txtQuestionsInstration", shown, "txtQuestionsSolve", "赔付50元", "btnSubmit", "x");
            string id = Q("select id from QuestionRecordLog where orderNo=@p0", no);
            // The record keeps the latest step's status, and content is stored HTML-encoded
            // ("&amp;") although the form showed a plain "&".
            Assert.Equal("1|箱子压坏 &amp; 延误|" + damage, Q("select concat_ws('|', status, content, category) from QuestionRecordLog where id=@p0", id));
            // One flow row per step. The order by updateTime and then status puts step 0 before
            // step 1 even when both fall in the same second.
            Assert.Equal("admin 0 已联系司机,admin 1 赔付50元", Q("select group_concat(concat_ws(' ', managerId, status, statusMsg) order by updateTime, status) from QuestionProcessFlow where questionId=@p0", id));
            c.Get(Other + "orderQuestion/orderquestion_edit.aspx?orderNo=" + no);
            // Once resolved, the edit page no longer offers a submit button.
            Assert.DoesNotContain("btnSubmit", c.Html);
            c.Get(Other + "orderQuestion/QuestionProcessFlow_list.aspx?no=" + id);
            Assert.Contains("问题类型：货物损坏", c.Html);
            // Tags become spaces and whitespace collapses, so cell texts can be searched as one
            // line.
            string flow = Regex.Replace(Regex.Replace(c.Html, "<[^>]+>", " "), "\\s+", " ");
            Assert.Contains("admin 待解决 已联系司机", flow);
            Assert.Contains("admin 已解决 赔付50元", flow);

            // a record filed without a category is listed too
            c.Get(Other + "orderQuestion/orderquestion_edit.aspx?orderNo=" + bare);
            // No questionType is posted, so the record has no category.
            c.Post("questionStatus", "0", "txtQuestionsInstration", "未选类型", "btnSubmit", "x");
            c.Get(Other + "orderQuestion/orderquestion_list.aspx");
            // -1 means any status; the key matches both records by their shared prefix.
            c.Post("txtKey", no, "questionStatus", "-1", "btnSearch", "x");
            // The empty category cell leaves the status directly after the number.
            Assert.Contains(bare + " 待解决 未选类型 ", List(c));
            Assert.Contains(no + " 货物损坏 已解决 箱子压坏 & 延误 ", List(c));
            // Status 1 plus the category narrows the result to the single resolved record.
            c.Post("txtKey", no, "questionStatus", "1", "questionType", damage, "btnSearch", "x");
            Assert.StartsWith(no + " 货物损坏", List(c));
            Assert.Single(List(c).Split('\n'));
        }

        [Fact]
        public void DeviceLogsByUserLevelAndDates()
        {
            string name = "运测设" + U(), user = Id();
            site.Execute("insert into UserBusiness (id, name, tel, createTime) values (@p0, @p1, @p2, now())", user, name, "139" + U());
            // Three logs: level 1 on 05-01, level 2 on 05-03 and level 2 on 05-09, on two systems
            // and versions.
            site.Execute("insert into DeviceLogInfo (id, userid, leavel, DevicesSysType, AppVersion, content, createTime) values " +
                "(uuid(), @p0, 1, 'Android', '3.1', '定位失败', '2032-05-01 10:00'), (uuid(), @p0, 2, 'Android', '3.1', '闪退', '2032-05-03 10:00'), (uuid(), @p0, 2, 'iOS', '3.0', '上传失败', '2032-05-09 10:00')", user);
            var c = site.Client().Login();
            c.Get(Other + "orderQuestion/DeviceLog_list.aspx");
            c.Post("txtKey", name, "questionType", "-1", "btnSearch", "x");
            // Newest first; the level is shown as its raw number.
            Assert.Equal(name + " 2 iOS 3.0 上传失败 2032-05-09 10:00\n" + name + " 2 Android 3.1 闪退 2032-05-03 10:00\n" + name + " 1 Android 3.1 定位失败 2032-05-01 10:00", List(c));
            // questionType filters the level here. The 05-03 10:00 row is inside a range ending
            // "2032-05-03", so the end date covers its whole day.
            c.Post("txtKey", name, "questionType", "2", "txtStar", "2032-05-01", "txtEnd", "2032-05-03", "btnSearch", "x");
            Assert.Equal(name + " 2 Android 3.1 闪退 2032-05-03 10:00", List(c));
        }

        [Fact]
        public void PrivacyNumbersAreFoundByNumberKeepTheirPoolKeyAndAreDeleted()
        {
            // "170" plus eight random digits gives an 11-digit number.
            string tel = "170" + new Random().Next(10000000, 99999999);
            var c = site.Client().Login();
            c.Get(Other + "privacyTelNumsManagement/privacyTelNums_edit.aspx");
            // City code 110001 is listed as 南京市 below; the remark contains "&" to check encoding.
            ArchiveForm.Submit(c, "txtTelNum", tel, "ddlType", "2", "hfCity", "110001", "rblIsStatus", "0", "txtPayTime", "2032-01-02", "txtPoolKey", "mine", "txtRemorks", "主号 & 副号", "btnSubmit", "x");
            Assert.Contains("提交成功", c.Html);
            string id = Q("select id from OrderPrivacyPoolSetting where telNum=@p0", tel);
            // The remark is stored encoded, and date(payTime) drops the time part.
            Assert.Equal("mine|2|0|110001|主号 &amp; 副号|2032-01-02", Q("select concat_ws('|', poolKey, telType, status, area, remorks, date(payTime)) from OrderPrivacyPoolSetting where id=@p0", id));
            c.Get(Other + "privacyTelNumsManagement/privacyTelNums_edit.aspx?id=" + id);
            Assert.Equal("主号 & 副号", c.Value("txtRemorks"));
            ArchiveForm.Submit(c, "ddlType", "1", "rblIsStatus", "1", "btnSubmit", "x");
            // The count is still 1 after changing type and status, so editing updates the row
            // instead of adding one.
            Assert.Equal("1|1|1|主号 &amp; 副号", Q("select concat_ws('|', count(*), max(telType), max(status), max(remorks)) from OrderPrivacyPoolSetting where telNum=@p0", tel));
            // a changed number updates the record itself
            string tel2 = "171" + tel.Substring(3);
            c.Get(Other + "privacyTelNumsManagement/privacyTelNums_edit.aspx?id=" + id);
            ArchiveForm.Submit(c, "txtTelNum", tel2, "btnSubmit", "x");
            // The record under id now holds tel2, and no row keeps the old number.
            Assert.Equal(tel2 + "|0", Q("select concat_ws('|', (select telNum from OrderPrivacyPoolSetting where id=@p0), (select count(*) from OrderPrivacyPoolSetting where telNum=@p1))", id, tel));
            c.Get(Other + "privacyTelNumsManagement/privacyTelNums_list.aspx");
            // Type 1 is listed as 虚拟号码 and status 1 as 启用; the remark shows decoded.
            Assert.Contains(tel2 + " 虚拟号码 mine 南京市 启用 2032-01-02 主号 & 副号", List(c));
            Delete(c, id);
            Assert.Equal("0", Q("select count(*) from OrderPrivacyPoolSetting where id=@p0", id));
            Assert.Equal("删除虚拟电话", Q("select remark from ManagerLog order by id desc limit 1"));
        }

        /// <summary>Bond-check flags of the city's push rows by car code 1, 2, 3.</summary>
        private string Flags(string city)
        {
            // "+ 0" turns the flag into a number so group_concat yields text such as "1,0,1",
            // ordered by car code and limited to codes 1 to 3.
            return Q("select group_concat(s.checkBondStatus + 0 order by t.code) from CarPushAreaSetting s join CarTypeDictionary t on t.id = s.carTypeId where s.areaId=@p0 and t.code in (1, 2, 3)", city);
        }

        [Fact]
        public void PushAreasCopyTheNationalRowsForACityOrTheUnopenedCitiesOfAProvince()
        {
            // A test province 921 with three cities; only 921300 gets an Area row in the next
            // line, so only it counts as opened.
            site.Execute("insert into City (id, name, pid, level) values (921, '运测省', 0, 1), (921100, '运测甲市', 921, 2), (921200, '运测乙市', 921, 2), (921300, '运测丙市', 921, 2)");
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 921300, '运测丙市', 1)");
            var c = site.Client().Login();
            c.Get(Other + "pushSettings/pusharea_edit.aspx?action=add");
            // The flags are posted per car code as rblCheckBondStatus_1 to _3; 1,0,1 is read back
            // by Flags.
            c.Post("hfId", Guid.Empty.ToString(), "hfCity", "921100", "status", "rbQiyong", "rblCheckBondStatus_1", "1", "rblCheckBondStatus_2", "0", "rblCheckBondStatus_3", "1", "btnSubmit", "x");
            Assert.Contains("保存成功", c.Html);
            Assert.Equal("1,0,1", Flags("921100"));
            // The city gets exactly as many push rows as the national rows stored under areaId
            // '1'.
            Assert.Equal(Q("select count(*) from CarPushAreaSetting where areaId='1'"), Q("select count(*) from CarPushAreaSetting where areaId='921100'"));

            c.Get(Other + "pushSettings/pusharea_edit.aspx?id=921100");
            // The edit page must preselect value 1 for car code 1, as saved above.
            Assert.Contains("id=\"rblCheckBondStatus_1_0\" type=\"radio\" name=\"rblCheckBondStatus_1\" value=\"1\" checked=\"checked\"", c.Html);
            c.Post("rblCheckBondStatus_1", "0", "rblCheckBondStatus_2", "1", "rblCheckBondStatus_3", "0", "btnSubmit", "x");
            Assert.Equal("0,1,0", Flags("921100"));

            // a province: its cities that are not opened (no Area) get the rows
            c.Get(Other + "pushSettings/pusharea_edit.aspx?action=add");
            // hfCity names the province, not a city.
            c.Post("hfId", "0000", "hfCity", "921", "status", "rbQiyong", "rblCheckBondStatus_1", "1", "rblCheckBondStatus_2", "1", "rblCheckBondStatus_3", "1", "btnSubmit", "x");
            // Unopened 921200 gets rows with every flag at 1, while opened 921300 gets none.
            Assert.Equal("1,1,1|0", Flags("921200") + "|" + Q("select count(*) from CarPushAreaSetting where areaId='921300'"));

            c.Get(Other + "pushSettings/pusharea_list.aspx");
            c.Post("txtKey", "921200", "btnSearch", "x");
            Assert.StartsWith("921200 运测乙市 启用", List(c));
            // On this list the row's hidden id is the area id.
            Delete(c, "921200");
            Assert.Equal("0", Q("select count(*) from CarPushAreaSetting where areaId='921200'"));
        }

        [Fact]
        public void PushWhitelistByNameAndLockWithItsDelete()
        {
            string name = "运测白" + U(), a = Id(), b = Id();
            // a is unlocked (created 01-01), b is locked (created 01-02), and a third row of type
            // 2 shares the name prefix.
            site.Execute("insert into SpecialUser (id, userId, username, type, isLock, createTime) values (@p0, uuid(), @p2, 1, 0, '2032-01-01'), (@p1, uuid(), @p3, 1, 1, '2032-01-02'), (uuid(), uuid(), @p4, 2, 0, '2032-01-03')",
                a, b, name + "甲", name + "乙", name + "丙");
            var c = site.Client().Login();
            c.Get(Other + "pushSettings/push_whitelist.aspx");
            c.Post("txtKey", name, "ddlLock", "-1", "btnSearch", "x");
            // The type 2 row is not listed; b comes first as the newer row, and the lock state is
            // shown as text.
            Assert.Matches("^" + name + "乙 .* 已锁定 .*\n" + name + "甲 .* 未锁定 ", List(c));
            // An auto-postback from ddlLock, without btnSearch, must also apply the filter.
            c.Post("txtKey", name, "ddlLock", "1", "__EVENTTARGET", "ddlLock");
            Assert.StartsWith(name + "乙", List(c));
            Assert.Single(List(c).Split('\n'));
            // A delete with no row ticked only shows a prompt.
            c.Post("__EVENTTARGET", "btnDelete");
            Assert.Contains("请选择删除的数据", c.Html);
            // A fresh GET clears the lock filter before deleting b.
            c.Get(Other + "pushSettings/push_whitelist.aspx");
            Delete(c, b);
            // b is gone while a stays, so one type-1 row with the prefix remains.
            Assert.Equal("0|1", Q("select concat(count(case when id=@p0 then 1 end), '|', count(*)) from SpecialUser where username like @p1 and type=1", b, name + "%"));
        }

        [Fact]
        public void OrderPushRecordsByOrderRangeAndDatesAndPerOrder()
        {
            string no = "PO" + U(), user = Id();
            site.Execute("insert into UserBusiness (id, name, tel) values (@p0, '运测推', '13912000009')", user);
            // Two rows for no with range 10 on 02-01, and one for noX with range 5 on 02-06.
            site.Execute("insert into PushOrderRecordLog (id, orderNo, userId, mobileId, pushType, `range`, distance, createTime) values " +
                "(uuid(), @p0, @p2, 'm1', 1, 10, 2.5, '2032-02-01 09:00'), (uuid(), @p0, @p2, 'm2', 1, 10, 7.1, '2032-02-01 09:01'), (uuid(), @p1, @p2, 'm1', 1, 5, 1.2, '2032-02-06 09:00')", no, no + "X", user);
            var c = site.Client().Login();
            c.Get(Other + "pushSettings/pushorderRecord_list.aspx");
            // Here questionStatus filters the range; the key matches both orders by prefix, but
            // only noX has range 5.
            c.Post("txtKey", no, "questionStatus", "5", "btnSearch", "x");
            // Distance is shown with two decimals and the time with seconds.
            Assert.Equal(no + "X 运测推 m1 1 5 1.20 2032-02-06 09:00:00", List(c));
            // -1 means any range. A one-day range keeps the two 02-01 rows, newest first, and
            // drops noX.
            c.Post("txtKey", no, "questionStatus", "-1", "txtStar", "2032-02-01", "txtEnd", "2032-02-01", "btnSearch", "x");
            Assert.Equal(no + " 运测推 m2 1 10 7.10 2032-02-01 09:01:00\n" + no + " 运测推 m1 1 10 2.50 2032-02-01 09:00:00", List(c));
            c.Get(Other + "pushSettings/pushorderRecord_edit.aspx?orderNo=" + no);
            // The order's page sums up its pushes: the latest time and the count.
            Assert.Contains("最近推送：2032-02-01 09:01:00 共 2 条", c.Html);
            Assert.Contains("../order_edit.aspx?no=" + no, c.Html);
        }

        [Fact]
        public void CarStickerRewardsListedSummedAndExported()
        {
            // "1391" plus seven random digits gives an 11-digit number.
            string tel = "1391" + new Random().Next(1000000, 9999999), name = "运测贴" + U(), driver = Id();
            site.Execute("insert into City (id, name, pid, level) values (922100, '运测贴城', 922, 2)");
            site.Execute("insert into UserBusiness (id, name, tel, city) values (@p0, @p1, @p2, '运测贴城')", driver, name, tel);
            // Four awards: 50 (apply 2, deal 2, 03-05), 60 (apply 2, deal 1, remark 别城, 04-02), 70
            // (apply 1, 04-04) and 30 (apply 3, 04-05); the remark is shown as the city.
            site.Execute("insert into DriverAwardRecord (id, userId, name, tel, awardAmount, totalBalance, applyStatus, dealStatus, remark, createTime) values " +
                "(uuid(), @p0, @p1, @p2, 50, 100, 2, 2, '运测贴城', '2032-03-05'), (uuid(), @p0, @p1, @p2, 60, 80, 2, 1, '别城', '2032-04-02'), (uuid(), @p0, @p1, @p2, 70, 120, 1, 1, '运测贴城', '2032-04-04'), " +
                "(uuid(), @p0, @p1, @p2, 30, 80, 3, 1, '运测贴城', '2032-04-05')", driver, name, tel);
            // Two order bonuses of 8 and 6 for the same driver.
            site.Execute("insert into DriverBonus (id, userId, orderNo, amount, finishedTime) values (uuid(), @p0, 'OB1', 8, '2032-04-06'), (uuid(), @p0, 'OB2', 6, '2032-04-07')", driver);
            var c = site.Client().Login();
            c.Get(Other + "rewardActivities/carveritybond_list.aspx");
            c.Post("txtKey", tel, "btnSearch", "x");
            // Only the two rows with applyStatus 2 are listed, newest first, amount before
            // balance.
            Assert.Equal(name + " " + tel + " 别城 60.00 80.00 2032-04-02 00:00 奖励明细\n" + name + " " + tel + " 运测贴城 50.00 100.00 2032-03-05 00:00 奖励明细", List(c));
            // A month value as the start. Because rows are newest first and the 03-05 row leads,
            // the 04-02 row has been left out.
            c.Post("txtKey", tel, "txtStar", "2032-03", "btnSearch", "x");
            Assert.StartsWith(name + " " + tel + " 运测贴城 50.00", List(c));
            // The start is cleared and the city filter applies only with its checkbox ticked.
            c.Post("txtKey", tel, "txtStar", "", "isCheckArea", "on", "hfCity", "922100", "btnSearch", "x");
            Assert.Single(List(c).Split('\n'));
            // The export contains a row with name, tel and 60.00 in its fourth column.
            Assert.Contains(Sheet(c.Download("btnExport", "x")), r => r.Length > 3 && r[0] == name && r[1] == tel && r[3] == "60.00");

            c.Get(Other + "rewardActivities/carveritystaments_list.aspx");
            // The page totals cover the whole table, not just this driver: all amounts, then those
            // with applyStatus 2, then those with applyStatus 3.
            Assert.Equal(Q("select concat_ws(' ', sum(awardAmount), sum(case when applyStatus=2 then awardAmount else 0 end), sum(case when applyStatus=3 then awardAmount else 0 end)) from DriverAwardRecord"),
                string.Join(" ", c.Text("totalWithdraw"), c.Text("totalIn"), c.Text("totalDisIn")));
            c.Post("txtKey", name, "txtStar", "2032-04-04", "txtEnd", "2032-04-05", "btnSearch", "x");
            // The statement list shows balance before amount; apply 3 reads 拒绝, apply 1 reads 待审核,
            // and deal 1 reads 未转账.
            Assert.Matches("^" + name + " " + tel + " 80.00 30.00 2032-04-05 00:00 拒绝 未转账.*\n" + name + " " + tel + " 120.00 70.00 2032-04-04 00:00 待审核 未转账", List(c));
            // Index 1 is the first data row after the header; its fifth cell repeats the name.
            Assert.Equal(new[] { name, tel, "80.00", "30.00", name }, Sheet(c.Download("txtKey", name, "btnExport", "x"))[1].Take(5));

            // the sum and rows of one driver: order rewards and the car-sticker rewards not refused; page 2 keeps the driver
            c.Get(Other + "rewardActivities/rewardbonddetail_list.aspx?id=" + driver);
            // 8 + 6 order bonuses plus 50 + 60 + 70 sticker awards = 194.00; the refused 30 is
            // left out.
            Assert.Equal("194.00", c.Text("sumBonus"));
            Assert.StartsWith(name + " " + tel + " 运测贴城 订单奖励 OB2 6.00", List(c));
            // The auto-postback on txtPageNum sets four rows per page.
            c.Post("txtPageNum", "4", "__EVENTTARGET", "txtPageNum");
            // Five rows in all (two bonuses, three awards), so page 1 holds four.
            Assert.Equal(4, List(c).Split('\n').Length);
            c.Get(Other + "rewardActivities/rewardbonddetail_list.aspx?page=2&id=" + driver);
            // Page 2 keeps the driver id and holds the oldest row, the 03-05 sticker award.
            Assert.StartsWith(name + " " + tel + " 运测贴城 车贴奖励 50.00", List(c));
        }

        [Fact]
        public void StevedoresFilteredEditedListedAndUnbound()
        {
            string name = "运测搬" + U(), a = Id(), b = Id();
            // a passed every check and is unlocked in 南京市; b is locked, awaiting review and in
            // 福州市.
            site.Execute("insert into Stevedore (id, name, tel, city, carType, isLock, status, baseInfoStatus, bondStatus, trainStatus, createTime) values " +
                "(@p0, @p2, '13813000001', '南京市', 1, 0, 1, 1, 1, 1, '2032-06-01'), (@p1, @p3, '13813000002', '福州市', 2, 1, 0, 3, 0, 0, '2032-06-05')", a, b, name + "甲", name + "乙");
            // Gives a a bank account whose nick name the edit page shows.
            site.Execute("insert into UserBank (id, userId, userType, bankName, bankNo, nickName, createTime) values (uuid(), @p0, 2, '支付宝', '2088123412341234', '甲的支付宝', now())", a);
            var c = site.Client().Login();
            c.Get(Other + "stevedore/stevedore_list.aspx");
            c.Post("txtKey", name, "ddlBaseInfoStatus", "3", "btnSearch", "x");
            // A base-info status of 3 leaves only b, whose statuses are shown as words.
            Assert.Equal(name + "乙 13813000002 福州市 待审核 待缴纳 待培训 未认证 禁用 2032-06-05 00:00 编辑", List(c));
            // The city filter with code 110001 puts a, in 南京市, first.
            c.Post("txtKey", name, "ddlBaseInfoStatus", "-1", "isCheckArea", "on", "hfCity", "110001", "btnSearch", "x");
            Assert.StartsWith(name + "甲 13813000001 南京市 审核通过 已缴纳 已培训 已认证 启用", List(c));
            c.Post("txtKey", name, "txtStar", "2032-06-02", "txtEnd", "2032-06-05", "ddlLock", "1", "btnSearch", "x");
            Assert.StartsWith(name + "乙", List(c));
            // Lock is reset to -1, yet one row is exported: the 06-02 to 06-05 range from the
            // previous search still excludes a.
            Assert.Equal(1, Sheet(c.Download("txtKey", name, "ddlLock", "-1", "btnExport", "x")).Count(r => r.Length > 0 && r[0].StartsWith(name)));
            // the export holds every match, not the list's page
            c.Post("txtPageNum", "1", "__EVENTTARGET", "txtPageNum");
            // With the dates cleared, both rows are exported although the list page shows one.
            Assert.Equal(2, Sheet(c.Download("txtKey", name, "ddlLock", "-1", "txtStar", "", "txtEnd", "", "btnExport", "x")).Count(r => r.Length > 0 && r[0].StartsWith(name)));

            c.Get(Other + "stevedore/stevedore_edit.aspx?id=" + a);
            Assert.Equal("甲的支付宝", c.Value("BondAccount"));
            ArchiveForm.Submit(c, "txtDriverName", name + "丁", "rbLock", "1", "rbStatus", "1", "rbBaseInfoStatus", "2", "txtBaseInfoStatus", "照片模糊", "rbBondStatus", "1",
                "rbTrainStatus", "3", "rbAddWhiteList", "1", "rbAddBlackList", "2", "txtimgIdCard", "http://img.example/id.jpg", "btnSubmit", "x");
            Assert.Contains("修改信息成功", c.Html);
            // The query also filters on the new name, so the rename is checked; rbAddWhiteList 1
            // adds one type-1 SpecialUser row.
            Assert.Equal("1 1 2 照片模糊 3 http://img.example/id.jpg|1", Q("select concat(concat_ws(' ', isLock, status, baseInfoStatus, baseInfoStatusMsg, trainStatus, ImgIdCard), '|', " +
                "(select count(*) from SpecialUser where userId=@p0 and type=1)) from Stevedore where id=@p0 and name=@p1", a, name + "丁"));
            // The newest log entry names the stevedore as new name and phone joined by "_".
            Assert.Contains("将搬运工 " + name + "丁_13813000001", Q("select remark from ManagerLog order by id desc limit 1"));
            // the whitelisted stevedore put on the blacklist gets a blacklist row
            c.Get(Other + "stevedore/stevedore_edit.aspx?id=" + a);
            ArchiveForm.Submit(c, "rbLock", "1", "rbStatus", "1", "rbBaseInfoStatus", "2", "rbBondStatus", "1", "rbTrainStatus", "3", "rbAddBlackList", "1", "btnSubmit", "x");
            Assert.Equal("1", Q("select count(*) from SpecialUser where userId=@p0 and type=2", a));

            c.Get(Other + "stevedore/stevedore_edit.aspx?id=" + a);
            c.Post("txtRemoveAccount", "账户异常", "btnRemoveAccount", "x");
            Assert.Contains("解除绑定成功", c.Html);
            // The unbind removes a's UserBank rows and writes a message whose content carries the
            // reason.
            Assert.Equal("0|您的账户解除绑定 账户异常", Q("select concat((select count(*) from UserBank where userId=@p0), '|', concat_ws(' ', title, content)) from Message where userId=@p0", a));

            // a stevedore with a driver account: a new bond status needs the box ticked, else the page returns to this stevedore
            site.Execute("insert into UserBusiness (id, name, bondStatus) values (@p0, @p1, 1)", b, name + "乙");
            c.Get(Other + "stevedore/stevedore_edit.aspx?id=" + b);
            ArchiveForm.Submit(c, "rbLock", "1", "rbStatus", "0", "rbBaseInfoStatus", "3", "rbBondStatus", "1", "rbTrainStatus", "0", "btnSubmit", "x");
            // Without cbxUpdateBondStatus the page answers with a script that sends the user back
            // to b's edit page.
            Assert.Contains("linkUrl(\"正在更新司机信息,请重新编辑保证金状态！\", \"stevedore_edit.aspx?id=" + b + "\")", c.Html);
            c.Get(Other + "stevedore/stevedore_edit.aspx?id=" + b);
            ArchiveForm.Submit(c, "rbLock", "1", "rbStatus", "0", "rbBaseInfoStatus", "3", "rbBondStatus", "1", "cbxUpdateBondStatus", "on", "txtBondStatus", "线下已缴", "rbTrainStatus", "0", "btnSubmit", "x");
            Assert.Equal("1 线下已缴", Q("select concat_ws(' ', bondStatus, bondStatusMsg) from Stevedore where id=@p0", b));
        }

        /// <summary>Posts the page's hidden fields and the given names and values (names may repeat) to the page.</summary>
        private static void PostForm(AdminClient c, string path, params string[] nameValues)
        {
            // Only hidden inputs written exactly as type, name, id, value are carried; values are
            // decoded because FormUrlEncodedContent encodes them again.
            var fields = Regex.Matches(c.Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value))).ToList();
            // Pairs go into a list rather than a dictionary, so a name such as txtAnswer can
            // repeat; nameValues must have an even length or i + 1 runs past its end.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            }
            // Only the collected fields are sent, to the given path.
            c.PostTo(path, new System.Net.Http.FormUrlEncodedContent(fields));
        }

        /// <summary>Saves a new exam question through subject_edit (answers, then "checkItme$n", "A".. for the right ones); returns its id.</summary>
        private string AddQuestion(AdminClient c, string content, string category, string client, params string[] answers)
        {
            // Loading the add page first supplies the hidden fields that PostForm carries.
            c.Get(Other + "subjectCenter/subject_edit.aspx?action=add");
            // The answers and their "checkItme$n" ticks are appended after btnSubmit; the level is
            // posted as Guid.Empty.
            PostForm(c, Other + "subjectCenter/subject_edit.aspx?action=add", new[] { "ddlsubcate", category, "ddlsubtype", "a2000000-0000-0000-0000-000000000021",
                "ddlsubleavel", Guid.Empty.ToString(), "ddlClient", client, "txtQuestionsContent", content, "btnSubmit", "x" }.Concat(answers).ToArray());
            // Returns "" when no question with this content was saved.
            return Q("select id from SubjectQuestion where content=@p0", content);
        }

        private string Answers(string question)
        {
            // Yields "answers|standard answers sorted|Subject rows|remorks2"; coalesce gives an
            // empty middle part when no answer is standard. For q1 this is "3|观察后视镜,鸣笛|3|1".
            return Q("select concat(count(*), '|', coalesce(group_concat(case when isStandard then answerd end order by answerd), ''), '|', (select count(*) from Subject where questionId=@p0), '|', " +
                "(select remorks2 from SubjectQuestion where id=@p0)) from SubjetAnswerd where questiontId=@p0", question);
        }

        [Fact]
        public void ExamQuestionsWithTheirAnswersFilteredAndDeleted()
        {
            string text = "运测题" + U(), safety = "a2000000-0000-0000-0000-000000000011", service = "a2000000-0000-0000-0000-000000000012";
            var c = site.Client().Login();
            // An empty category is refused and nothing is stored.
            Assert.Equal("", AddQuestion(c, text + "无类", Guid.Empty.ToString(), "1", "txtAnswer", "甲"));
            Assert.Contains("你还有必选项没有选择", c.Html);
            // "$0" with A and "$2" with C mark the first and third answers as right.
            string q1 = AddQuestion(c, text + "一", safety, "1", "txtAnswer", "观察后视镜", "txtAnswer", "直接起步", "txtAnswer", "鸣笛", "checkItme$0", "A", "checkItme$2", "C");
            // A blank box A before the right answer B: B keeps its own tick.
            string q2 = AddQuestion(c, text + "二", service, "2", "txtAnswer", "", "txtAnswer", "轻拿轻放", "checkItme$1", "B");
            // remorks2 holds the posted client, 1 here.
            Assert.Equal("3|观察后视镜,鸣笛|3|1", Answers(q1));
            Assert.Equal("1|轻拿轻放|1|2", Answers(q2));
            // The level posted as Guid.Empty is stored as this fixed id, which the list shows as
            // 初级.
            Assert.Equal("dfb7675c-b3ed-4d51-871a-3bd081e69612", Q("select leavelId from SubjectQuestion where id=@p0", q1));

            // edit: the answers are replaced
            c.Get(Other + "subjectCenter/subject_edit.aspx?action=edit&id=" + q1);
            // hidValue lists the current answers comma-joined in their order.
            Assert.Equal("观察后视镜,直接起步,鸣笛", c.Value("hidValue"));
            PostForm(c, Other + "subjectCenter/subject_edit.aspx?action=edit&id=" + q1, "ddlsubcate", safety, "ddlsubtype", "a2000000-0000-0000-0000-000000000021", "ddlsubleavel", Guid.Empty.ToString(),
                "ddlClient", "2", "txtQuestionsContent", text + "一", "txtAnswer", "系好安全带", "txtAnswer", "观察后视镜", "checkItme$0", "A", "btnSubmit", "x");
            // Two answers, one standard, two Subject rows, and client now 2.
            Assert.Equal("2|系好安全带|2|2", Answers(q1));

            c.Get(Other + "subjectCenter/subject_list.aspx");
            // An empty client value lists questions of any client.
            c.Post("txtKey", text, "ddlClient", "", "btnSearch", "x");
            // Client 2 is shown as 搬运工端.
            Assert.Contains(text + "一 安全知识 入驻考试 初级 搬运工端 ", List(c));
            Assert.Contains(text + "二 服务规范 入驻考试 初级 搬运工端 ", List(c));
            c.Post("txtKey", text, "ddlClient", "2", "ddlsubcate", safety, "btnSearch", "x");
            Assert.StartsWith(text + "一", List(c));
            Assert.Single(List(c).Split('\n'));
            Delete(c, q1);
            Assert.Contains("删除成功1条，失败0条", c.Html);
            // q1 and its answers are gone, while q2 is kept.
            Assert.Equal("0 0 1", Q("select concat_ws(' ', (select count(*) from SubjectQuestion where id=@p0), (select count(*) from SubjetAnswerd where questiontId=@p0), " +
                "(select count(*) from SubjectQuestion where id=@p1))", q1, q2));
        }

        private static void Pick(AdminClient c, params string[] ids)
        {
            // Opens the question list in picking mode; the ids posted here are the selection the
            // area-setting edit page shows next.
            c.Get(Other + "subjectCenter/subject_list.aspx?action=add");
            Assert.Contains("id=\"SubmitDiv\" style=\"display:block;\"", c.Html);
            // Sends one checkId pair per picked id, then btnSubmit.
            PostForm(c, Other + "subjectCenter/subject_list.aspx?action=add", ids.SelectMany(i => new[] { "checkId", i }).Concat(new[] { "btnSubmit", "x" }).ToArray());
        }

        [Fact]
        public void QuestionSetsOfACityAndCarAreReplacedByThePickedQuestions()
        {
            // The city id is "9231" plus two random digits.
            string text = "运测组" + U(), car = Id(), q1 = Id(), q2 = Id(), city = "9231" + new Random().Next(10, 99);
            // The new car takes a code one above the current maximum, so it does not clash with
            // existing codes.
            site.Execute("insert into CarTypeDictionary (id, code, name, status, sortId) select @p0, coalesce(max(code), 0) + 1, @p1, 1, 0 from CarTypeDictionary", car, text + "车");
            // The Area row opens the city so it can be chosen.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), @p0, @p1, 1)", city, text + "城");
            site.Execute("insert into SubjectQuestion (id, categoryId, typeId, leavelId, content, remorks2, createTime) values " +
                "(@p0, 'a2000000-0000-0000-0000-000000000011', 'a2000000-0000-0000-0000-000000000021', 'dfb7675c-b3ed-4d51-871a-3bd081e69612', @p2, '1', '2032-07-01'), " +
                "(@p1, 'a2000000-0000-0000-0000-000000000012', 'a2000000-0000-0000-0000-000000000022', 'dfb7675c-b3ed-4d51-871a-3bd081e69612', @p3, '1', '2032-07-02')", q1, q2, text + "一", text + "二");
            var c = site.Client().Login();
            Pick(c, q1, q2);
            c.Get(Other + "subjectCenter/SubjectAreaSetting_edit.aspx?action=add");
            // The add page lists the picked questions with category, type and level names.
            Assert.Equal(text + "一 安全知识 入驻考试 初级\n" + text + "二 服务规范 培训考试 初级", List(c));
            // City -1 means none chosen, so the save is refused.
            c.Post("ddlOpenCity", "-1", "ddlOpenCar", car, "btnSubmit", "x");
            Assert.Contains("请选择车型或者城市", c.Html);
            Pick(c, q1, q2);
            c.Get(Other + "subjectCenter/SubjectAreaSetting_edit.aspx?action=add");
            c.Post("ddlOpenCity", city, "ddlOpenCar", car, "btnSubmit", "x");
            Assert.Contains("保存成功", c.Html);
            string set = "select group_concat(subjectId order by subjectId) from SubjectAreaSetting where areaId=@p0 and carTypeId=@p1";
            // Both ids, sorted as group_concat sorts them.
            Assert.Equal(string.Join(",", new[] { q1, q2 }.OrderBy(x => x)), Q(set, city, car));
            c.Get(Other + "subjectCenter/SubjectAreaSetting_list.aspx");
            // The list row shows city, car, question count, then numbered question texts starting
            // with "1:".
            Assert.Contains(text + "城 " + text + "车 2 1:" + text, List(c));

            // edit with one question picked: the set becomes that one; a save with none picked keeps it
            Pick(c, q2);
            c.Get(Other + "subjectCenter/SubjectAreaSetting_edit.aspx?action=edit&id=" + city + "&carId=" + car);
            // Only submit is posted; the single picked question replaces the set.
            c.Post("btnSubmit", "x");
            Assert.Equal(q2, Q(set, city, car));
            c.Get(Other + "subjectCenter/SubjectAreaSetting_edit.aspx?action=edit&id=" + city + "&carId=" + car);
            Assert.Equal(text + "二 服务规范 培训考试 初级", List(c));
            c.Post("btnSubmit", "x");
            Assert.Contains("没有选择题目", c.Html);
            Assert.Equal(q2, Q(set, city, car));
        }
    }
}
