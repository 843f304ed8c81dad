/*
 * Integration tests that drive the site's admin pages for activities and app updates through a
 * logged-in AdminClient, then check what landed in the database with SQL and what the pages render
 * with regular expressions. Each test seeds the rows it needs and uses codes, names and phone
 * numbers of its own, so tests sharing the one site fixture of the "site" collection do not see
 * each other's rows. Send and Upload rebuild a WebForms postback: they copy the page's hidden
 * state fields, add the form values, and post to the form's own action. Every postback therefore
 * needs a prior Get or post of the same page, which leaves c.Html holding that form.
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
    /// <summary>
    /// The activities pages of src/other/activities (gift packages, redemption codes, scan-QR sweepstakes, share activity)
    /// and the app update pages of src/other/appUpdate.
    /// </summary>
    [Collection("site")]
    public class ActivitiesTests
    {
        /// <summary>
        /// Base paths of the two page folders; every test URL is built from one of these.
        /// </summary>
        private const string Dir = "/admin/other/activities/", App = "/admin/other/appUpdate/";
        /// <summary>Car types of the seed.</summary>
        private const string Car1 = "c7000000-0000-0000-0000-000000000001", Car3 = "c7000000-0000-0000-0000-000000000003";
        /// <summary>
        /// Shared fixture injected by xUnit for the "site" collection; it gives clients, runs SQL
        /// and knows the site folder.
        /// </summary>
        private readonly SiteFixture site;

        public ActivitiesTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs a scalar query and turns the result into a string, so NULL or no row comes back as
        /// "" and numbers keep the database's text form (e.g. "8.80").
        /// </summary>
        private string Q(string sql, params object[] args) => Convert.ToString(site.Scalar(sql, args));

        /// <summary>
        /// Inserts a bare business user so the record log rows have a name and phone to show;
        /// returns the new id for those inserts.
        /// </summary>
        private string User(string name, string tel)
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into UserBusiness (id, name, tel) values (@p0, @p1, @p2)", id, name, tel);
            return id;
        }

        /// <summary>
        /// Posts the page back with its state fields and the given fields; names repeat as the pages' prize rows do, and each
        /// name of rowNames not given is posted empty (a browser posts the page's one blank row).
        /// </summary>
        private static string Send(AdminClient c, string[] rowNames, params string[] nv)
        {
            // Collects the ASP.NET state fields (names starting "__") from the current page; the
            // pattern expects the attributes in the order name, id, value, and HtmlDecode undoes
            // the page's encoding before the value is posted back.
            var data = Regex.Matches(c.Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value))).ToList();
            // Adds the given pairs in order; a name given twice becomes two posted values, which
            // the pages read as two prize rows.
            for (int i = 0; i < nv.Length; i += 2)
            {
                data.Add(new KeyValuePair<string, string>(nv[i], nv[i + 1]));
            }
            // Pads the missing row names with empty values: e.g. for E16C only goodsName and
            // minCount are given, so Amount, MinAmount, carType, txtStar, txtEnd, Rebeat, MaxMoney
            // and crash are posted as "".
            data.AddRange(rowNames.Where(n => !data.Any(d => d.Key == n)).Select(n => new KeyValuePair<string, string>(n, "")));
            // Posts to the form's action rather than c.Url, so query strings such as
            // action=edit&id=... reach the page as the form sets them.
            return c.PostTo(Action(c), new FormUrlEncodedContent(data));
        }

        /// <summary>
        /// Resolves the form's action, which may be relative, against the current URL; the host is
        /// only there to build an absolute Uri and is thrown away by PathAndQuery.
        /// </summary>
        private static string Action(AdminClient c)
        {
            // HtmlDecode turns "&amp;" in the action into "&" so the query string keeps its
            // parameters apart.
            string action = HttpUtility.HtmlDecode(Regex.Match(c.Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            return new Uri(new Uri("http://site" + c.Url), action).PathAndQuery;
        }

        /// <summary>A hidden field's comma-joined rows in order (the pages list them in the database's order).</summary>
        private static string Sorted(string rows) => string.Join(",", rows.Split(',').OrderBy(v => v));

        /// <summary>
        /// No row names: Send then adds no blank fields, as for the gift package page.
        /// </summary>
        private static readonly string[] None = new string[0];
        /// <summary>
        /// Prize row fields of the redemption code page; any of them a test leaves out is posted
        /// empty.
        /// </summary>
        private static readonly string[] ExchangeRows = { "Amount", "MinAmount", "carType", "txtStar", "txtEnd", "Rebeat", "MaxMoney", "crash", "goodsName", "minCount" };

        [Fact]
        public void GiftPackageIsSavedListedEditedAndItsUseCounted()
        {
            // A new logged-in client per test keeps the page state of one test out of the others.
            var c = site.Client().Login();
            c.Get(Dir + "activitiesgifsetting_edit.aspx");
            // Two Amount/MinAmount pairs make two spend-and-save rows and one discount row for
            // Car1; btnSubmit marks the click that triggers the save.
            Send(c, None, "txtPlatform", "测台甲", "txtDescribe", "礼包甲", "txtCode", "G16A", "txtTimeoutDay", "30", "Amount", "100", "MinAmount", "10",
                "Amount", "200", "MinAmount", "30", "carType", Car1, "txtStar", "2024-06-01", "txtEnd", "2024-12-31", "Rebeat", "8.75", "MaxMoney", "50", "btnSubmit", "x");
            Assert.Contains("保存成功！", c.Html);
            string id = Q("select id from ActivityGiftPackageSetting where code='G16A'");
            // Expects name, platform, status 1, 30 days, two rows and the discount; the posted
            // 8.75 is expected back as 8.80.
            Assert.Equal("礼包甲 测台甲 1 30 2 8.80", Q("select concat_ws(' ', g.name, p.name, g.status, g.intervalDays, (select count(*) from ActivityManJianSetting where ActivityGiftPackageSettingId=g.id), "
                + "(select discount from ActivityDiscuntSetting where ActivityGiftPackageSettingId=g.id)) from ActivityGiftPackageSetting g join ActivityCollaborateSetting p on p.id=g.activityCorrelationSettingId where g.id=@p0", id));
            c.Get(Dir + "activitiesgifsetting_list.aspx");
            // The list joins the package's kinds of coupon in one cell, here both kinds, since it
            // has spend-and-save and discount rows.
            Assert.Matches("测台甲</td>\\s*<td>礼包甲</td>\\s*<td>G16A</td>\\s*<td>满减券，打折券</td>", c.Html);
            c.Get(Dir + "activitiesgifdetail_list.aspx?id=" + id);
            Assert.Matches("200.00</td><td>30.00</td>(.|\\n)*小面包车</td><td>8.80</td><td>50.00</td>\\s*<td>2024-06-01", c.Html);

            // Reopened, the platform and the description are in their own boxes; saving keeps the package's id and replaces its rules.
            c.Get(Dir + "activitiesgifsetting_edit.aspx?action=edit&id=" + id);
            // The amounts come in database order, so Sorted makes the check independent of it:
            // "200.00,100.00" and "100.00,200.00" both give "100.00,200.00".
            Assert.Equal("测台甲 礼包甲 100.00,200.00 2024-06-01", string.Join(" ", c.Value("txtPlatform"), c.Value("txtDescribe"),
                Sorted(c.Value("hidTotalAmount")), c.Value("hidStatTime")));
            // Empty txtStar and txtEnd test that a discount row without dates is accepted.
            Send(c, None, "txtPlatform", "测台甲", "txtDescribe", "礼包甲", "txtCode", "G16A", "txtTimeoutDay", "15", "Amount", "100", "MinAmount", "10",
                "carType", Car1, "txtStar", "", "txtEnd", "", "Rebeat", "9", "MaxMoney", "20", "btnSubmit", "x");
            // One package with code G16A must remain (the edit did not add a second), with the new
            // 15 days, one spend-and-save row and one discount row whose start time is NULL.
            Assert.Equal("1 礼包甲 测台甲 15 1 1", Q("select concat_ws(' ', (select count(*) from ActivityGiftPackageSetting where code='G16A'), g.name, p.name, g.intervalDays, "
                + "(select count(*) from ActivityManJianSetting where ActivityGiftPackageSettingId=g.id), (select count(*) from ActivityDiscuntSetting where ActivityGiftPackageSettingId=g.id and startTime is null)) "
                + "from ActivityGiftPackageSetting g join ActivityCollaborateSetting p on p.id=g.activityCorrelationSettingId where g.id=@p0", id));

            // Two uses on different days, so the record page can be checked for its order and
            // paging.
            site.Execute("insert into ActivityGiftPackageRecordLog (id, activityGiftPackageSettingId, userId, createTime) values (uuid(), @p0, @p1, '2024-06-02'), (uuid(), @p0, @p2, '2024-06-03')",
                id, User("礼用甲", "13816000001"), User("礼用乙", "13816000002"));
            c.Get(Dir + "activitiesgifrecord_list.aspx");
            Assert.Matches("G16A</td>\\s*<td>2</td>", c.Html);
            c.Get(Dir + "activitiesgifrecord_edit.aspx?id=" + id);
            // The later use (2024-06-03) is listed before the earlier one.
            Assert.Matches("礼用乙</td><td>13816000002(.|\\n)*礼用甲</td><td>13816000001", c.Html);
            // Posting txtPageNum as the event target with 1 is expected to leave only the latest
            // use on the page.
            c.Post("__EVENTTARGET", "txtPageNum", "txtPageNum", "1");
            Assert.Contains("礼用乙", c.Html);
            Assert.DoesNotContain("礼用甲", c.Html);
            // Follows the page's own link to page 2, taken from the HTML and decoded, which must
            // hold the older use.
            c.Get(Dir + HttpUtility.HtmlDecode(Regex.Match(c.Html, "href=\"(activitiesgifrecord_edit[^\"]*page=2)\"").Groups[1].Value));
            Assert.Contains("礼用甲", c.Html);
        }

        [Fact]
        public void GiftPackageWithoutRulesOrWithAnEmptyAmountIsRefusedAndNotSaved()
        {
            // Two failing saves: one with no prize rows at all, one whose row lacks MinAmount.
            var c = site.Client().Login();
            c.Get(Dir + "activitiesgifsetting_edit.aspx");
            Send(c, None, "txtPlatform", "测台乙", "txtDescribe", "礼包乙", "txtCode", "G16B", "txtTimeoutDay", "7", "btnSubmit", "x");
            Assert.Contains("你还有需要填写的地方，保存失败！", c.Html);
            c.Get(Dir + "activitiesgifsetting_edit.aspx");
            Send(c, None, "txtPlatform", "测台乙", "txtDescribe", "礼包乙", "txtCode", "G16B", "txtTimeoutDay", "7", "Amount", "100", "MinAmount", "",
                "carType", Car1, "txtStar", "", "txtEnd", "", "Rebeat", "9", "MaxMoney", "20", "btnSubmit", "x");
            Assert.Contains("你还有需要填写的地方，保存失败！", c.Html);
            // Neither refused save may leave a package behind.
            Assert.Equal("0", Q("select count(*) from ActivityGiftPackageSetting where code='G16B'"));
        }

        [Fact]
        public void RedemptionCodesKeepOneKindOfPrize()
        {
            var c = site.Client().Login();
            c.Get(Dir + "activityexchangesetting_edit.aspx");
            // Coupon rows plus a cash value under choice 1; the expected counts show the cash
            // value dropped.
            Send(c, ExchangeRows, "txtCode", "E16A", "txtLink", "http://example.com/e", "txtTimeoutDay", "10", "Amount", "100", "MinAmount", "10", "Amount", "50", "MinAmount", "5",
                "carType", Car3, "txtStar", "2024-06-01", "txtEnd", "2024-07-01", "Rebeat", "8.5", "MaxMoney", "30", "crash", "99", "rblChoose", "1", "btnSubmit", "x");
            Assert.Contains("保存成功！", c.Html);
            c.Get(Dir + "activityexchangesetting_edit.aspx");
            // Cash rows and a goods row under choice 1, with the coupon fields posted empty; only
            // the two cash rows are expected.
            Send(c, ExchangeRows, "txtCode", "E16B", "txtTimeoutDay", "7", "crash", "20", "crash", "30", "goodsName", "杯", "minCount", "1", "rblChoose", "1", "btnSubmit", "x");
            c.Get(Dir + "activityexchangesetting_edit.aspx");
            // Choice 2 is the goods prize; maxReddemCount becomes the row's maxCount.
            Send(c, ExchangeRows, "txtCode", "E16C", "txtTimeoutDay", "5", "goodsName", "保温杯", "minCount", "100", "rblChoose", "2", "maxReddemCount", "3", "btnSubmit", "x");
            // Per code: spend-and-save, discount, cash and goods row counts, so each code holds
            // one kind only: E16A coupons (2, 1), E16B cash (2), E16C goods (1).
            Assert.Equal("E16A 2 1 0 0,E16B 0 0 2 0,E16C 0 0 0 1", Q("select group_concat(concat_ws(' ', code, (select count(*) from ActivityExchangeManJianSetting where activityExchangeSettingId=s.id), "
                + "(select count(*) from ActivityExchangeDiscuntSetting where activityExchangeSettingId=s.id), (select count(*) from ActivityExchangeAmountSetting where activityExchangeSettingId=s.id), "
                + "(select count(*) from ActivityExchangeMaterialSetting where activityExchangeSettingId=s.id)) order by code) from ActivityExchangeSetting s where code like 'E16_'"));
            // The goods row keeps count 100 and max 3, while its intervalDays is 0 although the
            // code was saved with 5 days.
            Assert.Equal("100 3 0", Q("select concat_ws(' ', m.count, m.maxCount, m.intervalDays) from ActivityExchangeMaterialSetting m join ActivityExchangeSetting s on s.id=m.activityExchangeSettingId where s.code='E16C'"));

            c.Get(Dir + "activityexchangesetting_list.aspx");
            Assert.Matches("E16A</td>\\s*<td>http://example.com/e</td>\\s*<td>优惠券</td>\\s*<td>10</td>", c.Html);
            Assert.Matches("E16B</td>\\s*<td></td>\\s*<td>现金券</td>\\s*<td>7</td>", c.Html);
            string b = Q("select id from ActivityExchangeSetting where code='E16B'"), a = Q("select id from ActivityExchangeSetting where code='E16A'");
            c.Get(Dir + "activityexchangesetting_edit.aspx?action=edit&id=" + b);
            // Reopening E16B fills its days box and hidMoney with both cash values, sorted here as
            // their order follows the database.
            Assert.Equal("7 20.00,30.00", c.Value("txtTimeoutDay") + " " + Sorted(c.Value("hidMoney")));
            c.Get(Dir + "activityexchangerecord_edit.aspx?id=" + a);
            // The record page of E16A shows the discount row's car type name, discount and
            // maximum.
            Assert.Matches("厢式货车</td><td>8.50</td><td>30.00</td>", c.Html);

            // The second user's name holds "&" to check that the record list encodes it.
            site.Execute("insert into ActivityExchangeRecordLog (id, activityExchangeSettingId, userId, code, createTime) values (uuid(), @p0, @p1, 'E16A', '2024-06-05'), (uuid(), @p0, @p2, 'E16A', '2024-06-04')", a, User("兑用甲", "13816000003"), User("兑用&乙", "13816000005"));
            c.Get(Dir + "activityexchangerecord_list.aspx");
            Assert.Matches("E16A</td>\\s*<td>优惠券</td>\\s*<td>兑用甲</td>", c.Html);
            Assert.Contains("<td>兑用&amp;乙</td>", c.Html);

            // a code holding discount rows only is a coupon too
            string d = Guid.NewGuid().ToString();
            // Inserted straight into the tables, bypassing the page, to get a code with discount
            // rows and no spend-and-save rows.
            site.Execute("insert into ActivityExchangeSetting (id, code, intervalDays, status, createTime) values (@p0, 'E16E', 5, 1, now())", d);
            site.Execute("insert into ActivityExchangeDiscuntSetting (id, activityExchangeSettingId, cartype, discount, maxDiscountAmount, intervalDays, updateTime) values (uuid(), @p0, @p1, 8, 20, 5, now())", d, Car3);
            site.Execute("insert into ActivityExchangeRecordLog (id, activityExchangeSettingId, userId, code, createTime) values (uuid(), @p0, @p1, 'E16E', now())", d, User("兑用丙", "13816000006"));
            c.Get(Dir + "activityexchangesetting_list.aspx");
            Assert.Matches("E16E</td>\\s*<td></td>\\s*<td>优惠券</td>", c.Html);
            c.Get(Dir + "activityexchangerecord_list.aspx");
            Assert.Matches("E16E</td>\\s*<td>优惠券</td>", c.Html);
        }

        [Fact]
        public void RedemptionCodeWithNoPrizeIsRefused()
        {
            var c = site.Client().Login();
            c.Get(Dir + "activityexchangesetting_edit.aspx");
            Send(c, ExchangeRows, "txtCode", "E16D", "txtTimeoutDay", "5", "carType", Car3, "rblChoose", "1", "btnSubmit", "x");
            Assert.Contains("还有必须项没有进行填写，保存失败！", c.Html);
        }

        /// <summary>
        /// Prize row fields of the sweepstakes page; Sweep always posts all of them, so the padding
        /// in Send adds nothing here.
        /// </summary>
        private static readonly string[] SweepRows = { "Amount", "MinAmount", "ManCount", "carType", "txtStar", "txtEnd", "Rebeat", "MaxMoney", "DisCount", "crash", "MonCount", "goodsName", "minCount" };

        /// <summary>
        /// Fills one row of each prize kind (spend-and-save, discount, cash, goods) with rebeat as
        /// the discount; the extra pairs in more repeat names and so add further rows.
        /// </summary>
        private static string Sweep(AdminClient c, string code, string rebeat, params string[] more)
        {
            return Send(c, SweepRows, new[] { "txtCode", code, "txtTimeoutDay", "1", "Amount", "100", "MinAmount", "20", "ManCount", "3", "carType", Car1, "txtStar", "2024-06-01", "txtEnd", "2024-12-31",
                "Rebeat", rebeat, "MaxMoney", "30", "DisCount", "5", "crash", "5", "MonCount", "2", "goodsName", "毛巾", "minCount", "10", "btnSubmit", "x" }.Concat(more).ToArray());
        }

        [Fact]
        public void SweepstakesPrizesGetTheirDrawRatiosAndWinsAreHandled()
        {
            var c = site.Client().Login();
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx");
            Sweep(c, "S16A", "8");
            Assert.Contains("保存成功！", c.Html);
            // status=1 picks the activity's active row for the checks below.
            string id = Q("select id from ActivitySweepstakesSettings where code='S16A' and status=1");
            // One draw ratio per prize row: four rows give four ratios, listed smallest first.
            Assert.Equal("0.10 0.15 0.25 0.50", Q("select group_concat(ratio order by ratio separator ' ') from ActivitySweepstakesDetailSettings where activitySweepstakesSettingsId=@p0", id));
            c.Get(Dir + "activitysweepsstakessettings_list.aspx");
            Assert.Matches("S16A</td>\\s*<td>优惠券</td>", c.Html);

            // An edit replaces the prizes and their ratios.
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx?action=edit&id=" + id);
            // Reopening fills the hidden count fields with the counts of each prize kind as saved.
            Assert.Equal("3 5 2 10", string.Join(" ", c.Value("hidManCount"), c.Value("hidCount"), c.Value("hidMonCount"), c.Value("hidGoodsCount")));
            // The extra Amount/MinAmount/ManCount adds a second spend-and-save row of 200 less 50.
            Sweep(c, "S16A", "8", "Amount", "200", "MinAmount", "50", "ManCount", "1");
            // Two spend-and-save rows and five ratio rows after the edit, so the old prizes were
            // replaced and not added to.
            Assert.Equal("2 5", Q("select concat_ws(' ', (select count(*) from ActivitySweepstakesManJianSetting where ActivitySweepstakesSettingId=@p0), "
                + "(select count(*) from ActivitySweepstakesDetailSettings where activitySweepstakesSettingsId=@p0))", id));

            string mj = Q("select id from ActivitySweepstakesManJianSetting where ActivitySweepstakesSettingId=@p0 and totalAmount=200", id);
            string cash = Q("select id from ActivitySweepstakesAmountSetting where ActivitySweepstakesSettingId=@p0", id);
            // Two wins of one user: the 200-less-50 coupon on a fixed id and the cash prize on a
            // random one, both not yet exchanged.
            site.Execute("insert into ActivitySweepstakesRecordLog (id, activitySweepstakesSettingsId, activitySweepstakesSettingsItemId, userId, isExchange, createTime) values "
                + "(@p0, @p1, @p2, @p3, 0, '2024-06-01'), (uuid(), @p1, @p4, @p3, 0, '2024-06-02')", "b1600000-0000-0000-0000-000000000001", id, mj, User("抽用甲", "13816000004"), cash);
            // Marks the fixed-id win handled through the admin ajax handler; the list below shows
            // the result.
            c.Get("/admin/ajax/admin_ajax.ashx?action=handle&id=b1600000-0000-0000-0000-000000000001");
            c.Get(Dir + "activitysweepsstakesrecord_list.aspx");
            // The cash win stays unhandled while the coupon win is shown handled.
            Assert.Matches("抽用甲</td>\\s*<td>5.00元红包,</td>\\s*<td>[^<]*</td>\\s*<td class=\"success\">未处理", c.Html);
            Assert.Matches("抽用甲</td>\\s*<td>满200.00减50.00优惠券,</td>\\s*<td>[^<]*</td>\\s*<td class=\"disable\">已处理", c.Html);
        }

        [Fact]
        public void SweepstakesRowWithABadValueIsRefused()
        {
            var c = site.Client().Login();
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx");
            // A discount that is not a number is refused and no activity is created.
            Sweep(c, "S16B", "八折");
            Assert.Contains("请输入合法的参数！", c.Html);
            Assert.Equal("0", Q("select count(*) from ActivitySweepstakesSettings where code='S16B'"));

            // an edit with a bad row keeps the activity as it was
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx");
            Sweep(c, "S16D", "8");
            string id = Q("select id from ActivitySweepstakesSettings where code='S16D'");
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx?action=edit&id=" + id);
            // The edit with a bad discount is refused, and the counts below must still be those of
            // the first save: one discount row and four ratio rows.
            Sweep(c, "S16D", "八折");
            Assert.Contains("请输入合法的参数！", c.Html);
            Assert.Equal("1 4", Q("select concat_ws(' ', (select count(*) from ActivitySweepstakesDiscuntSetting where ActivitySweepstakesSettingId=@p0), "
                + "(select count(*) from ActivitySweepstakesDetailSettings where activitySweepstakesSettingsId=@p0))", id));

            // an amount that is only a dot is refused too
            c.Get(Dir + "activitysweepsstakessettings_edit.aspx");
            // An amount of only "." must be refused like other non-numbers.
            Sweep(c, "S16C", "8", "Amount", ".", "MinAmount", "5", "ManCount", "1");
            Assert.Contains("请输入合法的参数！", c.Html);
        }

        [Fact]
        public void ShareInitiatorsAreSearchedAndShowTheirInviteesAndCoupons()
        {
            // Two initiators are seeded directly; only the first gets invitees and coupons.
            string u1 = Guid.NewGuid().ToString(), u2 = Guid.NewGuid().ToString();
            site.Execute("insert into ActivityShare (id, userId, name, tel, province, areas, createTime) values (uuid(), @p0, '享发甲', '13916000001', '115', '南京市', '2023-05-10'), "
                + "(uuid(), @p1, '享发乙', '13916000002', '119', '深圳市', '2023-06-10')", u1, u2);
            for (int i = 1; i <= 12; i++)
            {
                string s = Guid.NewGuid().ToString();
                site.Execute("insert into UserShipper (id, name, tel) values (@p0, @p1, '13716000000')", s, "享邀" + i);
                // Invitees joined from 2023-05-12 to 2023-05-23 (May 11 plus 1 to 12 days), one
                // day apart, so the order of the paged list can be checked.
                site.Execute("insert into ActivityShareCorrelation (id, userId, shareUserId, createTime) values (uuid(), @p0, @p1, @p2)", u1, s, new DateTime(2023, 5, 11).AddDays(i));
            }
            // Two coupons of the initiator with getType 2 and 1; the edit page is expected to show
            // only the one of 15.
            site.Execute("insert into UserDiscount (id, userId, discountId, amount, getType, status, createTime, timeOutDate) values (uuid(), @p0, uuid(), 15, 2, 0, '2023-05-12', '2023-06-12'), "
                + "(uuid(), @p0, uuid(), 99, 1, 0, '2023-05-12', '2023-06-12')", u1);

            var c = site.Client().Login();
            c.Get(Dir + "activityshare_list.aspx");
            c.Post("txtKey", "享发", "btnSearch", "x");
            // Both match the key; the later initiator comes first, with its province name, city
            // and invitee count (0 and 12).
            Assert.Matches("享发乙</td>(.|\\n)*广东省</td>\\s*<td>深圳市</td>\\s*<td>0</td>(.|\\n)*享发甲</td>(.|\\n)*山东省</td>\\s*<td>南京市</td>\\s*<td>12</td>", c.Html);
            // The date range ends on the second initiator's creation day and must still include
            // it.
            c.Post("txtKey", "享发", "txtStar", "2023-06-01", "txtEnd", "2023-06-10", "btnSearch", "x");
            Assert.Contains("享发乙", c.Html);
            Assert.DoesNotContain("享发甲", c.Html);
            // The area filter with that city code keeps the first initiator only.
            c.Post("txtKey", "享发", "txtStar", "", "txtEnd", "", "isCheckArea", "on", "hfCity", "110001", "btnSearch", "x");
            Assert.Contains("享发甲", c.Html);
            Assert.DoesNotContain("享发乙", c.Html);
            // A fresh Get still applies the last search, so the area filter stays in force.
            c.Get(Dir + "activityshare_list.aspx");
            Assert.Contains("享发甲", c.Html);
            Assert.DoesNotContain("享发乙", c.Html);

            c.Get(Dir + "activityshare_edit.aspx?id=" + u1);
            Assert.Equal("12", c.Text("count"));
            // Twelve invitees, ten of them on the first page.
            Assert.Equal(10, Regex.Matches(c.Html, "<td>享邀").Count);
            Assert.Matches("<td>15.00</td><td>未使用</td>", c.Html);
            Assert.DoesNotContain("99.00", c.Html);
            // Page 2 holds the two oldest invitees, newest first.
            c.Get(Dir + "activityshare_edit.aspx?id=" + u1 + "&p1=1&pageIndex=2");
            Assert.Matches("<td>享邀2</td>(.|\\n)*<td>享邀1</td>", c.Html);
            // An unknown initiator id gives the not-found message.
            c.Get(Dir + "activityshare_edit.aspx?id=" + Guid.NewGuid());
            Assert.Contains("发起人不存在！", c.Html);
        }

        [Fact]
        public void AppUpdateIsSavedEditedAndListed()
        {
            var c = site.Client().Login();
            c.Get(App + "applicationupdatesetting_edit.aspx");
            // Every field of a new update; the expected row has status 0 and a NULL updateTime.
            c.Post("txtTitle", "司机端16", "txtSubTitle", "修复", "txtTarget", "android", "txtAppCode", "16.0", "rblIsForce", "1", "txtPreUpdateTime", "2024-07-01 08:00",
                "txtDescribe", "说明", "txtApplyNote", "备注", "btnSubmit", "x");
            Assert.Contains("保存成功!", c.Html);
            string id = Q("select id from ApplicationUpdateSetting where apUpdateCode='16.0'");
            Assert.Equal("司机端16 android 1 0 2024-07-01 08:00:00 说明 备注 1", Q("select concat_ws(' ', title, apUpdateTargetPlatform, isForceUpdate, status, apPreUpdateTime, appDesc, applyNote, updateTime is null) from ApplicationUpdateSetting where id=@p0", id));

            c.Get(App + "applicationupdatesetting_edit.aspx?id=" + id);
            Assert.Equal("司机端16", c.Value("txtTitle"));
            // Only some fields are posted; txtPreUpdateTime is taken from its box so the saved
            // time does not change.
            c.Post("txtTitle", "司机端16.1", "txtAppCode", "16.1", "rblIsForce", "0", "txtPreUpdateTime", c.Value("txtPreUpdateTime"), "btnSubmit", "x");
            // The edit must set updateTime; the one-second margin allows for a row saved within
            // the same second.
            Assert.Equal("司机端16.1 16.1 0 1", Q("select concat_ws(' ', title, apUpdateCode, isForceUpdate, updateTime > createTime - interval 1 second) from ApplicationUpdateSetting where id=@p0", id));
            c.Get(App + "applicationupdatesetting_list.aspx");
            Assert.Matches("司机端16.1</td>\\s*<td>修复</td>\\s*<td>android</td>\\s*<td>16.1</td>\\s*<td>否</td>", c.Html);

            c.Get(App + "applicationupdatesetting_edit.aspx");
            // An empty pre-update time must be saved as NULL, not refused.
            c.Post("txtTitle", "无时间", "txtPreUpdateTime", "", "btnSubmit", "x");
            Assert.Contains("保存成功!", c.Html);
            Assert.Equal("1", Q("select apPreUpdateTime is null from ApplicationUpdateSetting where title='无时间'"));
        }

        /// <summary>
        /// Upload needs a multipart post, so it copies the state fields itself instead of using
        /// Send; with name "" no file part is sent at all.
        /// </summary>
        private static string Upload(AdminClient c, string name)
        {
            c.Get(App + "applicationupdatesetting_edit.aspx");
            var form = new MultipartFormDataContent();
            foreach (Match m in Regex.Matches(c.Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form.Add(new StringContent(HttpUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            }
            form.Add(new StringContent("上传"), "btnUpload");
            if (name != "")
            {
                // A few ASCII bytes are enough, since the test checks only the file name and that
                // the bytes are stored unchanged.
                form.Add(new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes("PK package")), "FileUpload", name);
            }
            return c.PostTo(Action(c), form);
        }

        [Fact]
        public void AppPackageIsUploadedToTheFtpFolderAndOtherFilesAreRefused()
        {
            var c = site.Client().Login();
            Assert.Contains("上传成功！", Upload(c, "driver-16.apk"));
            // Uploads land under App_Data/ftp in a folder named by today's date, yyyyMMdd.
            Assert.Equal("PK package", File.ReadAllText(Path.Combine(site.SiteDir, "App_Data", "ftp", DateTime.Now.ToString("yyyyMMdd"), "driver-16.apk")));
            Assert.Contains("不支持的文件格式！", Upload(c, "driver-16.exe"));
            Assert.Contains("请至少选择一个文件！", Upload(c, ""));
        }
    }
}
