/*
 * Checks admin payout actions and payment notifications against the running site, reading results
 * from the database, App_Data/pay.log and the replies. The seeding helpers insert rows under new
 * Guids. Approve drives the withdrawal list, and Notify posts signed notifications straight to the
 * site's payment pages. One test blanks the payment key in web.config and restores it in finally.
 * Settings polls until the site answers by the written file, because the site does not act on the
 * new file at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// Payouts and payment records: the endorser withdrawal's transfer, refused refunds, repeated payment notifications.
    /// </summary>
    [Collection("site")]
    public class PayoutTests
    {
        private readonly SiteFixture site;

        public PayoutTests(SiteFixture site)
        {
            this.site = site;
        }

        private string Q(string sql, params object[] args)
        {
            // Convert.ToString gives "" for both null and DBNull, so a missing row compares as an
            // empty string.
            return Convert.ToString(site.Scalar(sql, args));
        }

        /// <summary>An endorser with a pending 80.00 withdrawal to Alipay; returns the withdrawal's id.</summary>
        private string EndorserWithdraw(string tel)
        {
            string endorser = Guid.NewGuid().ToString(), id = Guid.NewGuid().ToString();
            site.Execute("insert into Endorser (id, name, tel, totalAmount) values (@p0, '转账代言', @p1, 0)", endorser, tel);
            // The withdrawal starts at applyStatus 1 and dealStatus 1; the tests expect "2/2"
            // after a transfer and "2/3" after a refused one.
            site.Execute("insert into EndorserWithdraw (id, endorserId, amount, bankName, bankNo, bankUser, applyStatus, dealStatus, createTime) values (@p0, @p1, 80, '支付宝', 'e@example.com', '代言人', 1, 1, now())", id, endorser);
            return id;
        }

        /// <summary>endorserWithdraw_list's 同意并转账 of the endorser's row, sent as finance_audit.js sends it.</summary>
        private static string Approve(AdminClient c, string tel)
        {
            c.Get("/admin/other/endorserWithdraw_list.aspx");
            // Searching by the phone number leaves only this endorser's row on the page.
            c.Post("txtKey", tel, "btnSearch", "x");
            // Takes the query string that the row's approve button passes to audit; on no match it
            // is empty, which the next assertion rejects.
            string query = Regex.Match(c.Html, "value=\"同意并转账\" onclick=\"audit\\('doendorserwithdraw', '([^']*)'\\)").Groups[1].Value;
            Assert.NotEqual("", query);
            return c.Get("/admin/ajax/admin_ajax.ashx?action=doendorserwithdraw&" + query + "&c=");
        }

        private string Status(string withdraw)
        {
            // Reads the pair as one string, e.g. applyStatus 2 and dealStatus 2 give "2/2".
            return Q("select concat(applyStatus, '/', dealStatus) from EndorserWithdraw where id=@p0", withdraw);
        }

        [Fact]
        public void EndorserWithdrawalApprovalTransfersOnce()
        {
            string id = EndorserWithdraw("13923000001");
            var c = site.Client().Login().SafeVerify();
            Assert.Contains("操作成功", Approve(c, "13923000001"));
            Assert.Equal("2/2", Status(id));
            string log = Path.Combine(site.SiteDir, "App_Data", "pay.log");
            // The log is searched for the withdrawal id in "N" form (32 hex digits without
            // dashes); a single match means a single transfer was logged.
            Assert.Single(Regex.Matches(File.ReadAllText(log), Guid.Parse(id).ToString("N")));
            // Sending the handler the final statuses again must be refused, leave the statuses as
            // they are and add no log entry.
            c.Get("/admin/ajax/admin_ajax.ashx?action=doendorserwithdraw&id=" + id + "&s=2&d=2&c=");
            Assert.Contains("该提现申请已处理", c.Html);
            Assert.Equal("2/2", Status(id));
            Assert.Single(Regex.Matches(File.ReadAllText(log), Guid.Parse(id).ToString("N")));
        }

        /// <summary>
        /// Writes the site's settings and waits until it answers by them: a signed notification is verified ("") only with the key.
        /// </summary>
        private void Settings(string config, string text, string answer)
        {
            File.WriteAllText(config, text);
            // Up to 60 tries, 500 ms apart (about 30 seconds), until the signed test notification
            // gets the expected reply.
            for (int i = 0; i < 60 && Notify("AlipayNotify.aspx", "TNONE", "WAIT_BUYER_PAY") != answer; i++)
            {
                Thread.Sleep(500);
            }
            // Asserting once more makes a timeout fail with the reply actually received.
            Assert.Equal(answer, Notify("AlipayNotify.aspx", "TNONE", "WAIT_BUYER_PAY"));
        }

        [Fact]
        public void WithTheShippedSettingsRefusedTransfersAndRefundsAreReportedAndChangeNothing()
        {
            // The VIP trade number is "PAYOUT" plus 8 hex characters, so it is unique to this run.
            string withdraw = EndorserWithdraw("13923000002"), worker = Guid.NewGuid().ToString(), vip = "PAYOUT" + Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Execute("insert into UserWorker (id, name, tel, totalBalance) values (@p0, '退费工人', '13923000003', 0)", worker);
            site.Execute("insert into WorkerVIPAccountLog (id, userId, amount, orderTradeNo, status, payType, createTime) values (uuid(), @p0, 30, @p1, 1, 2, now())", worker, vip);
            site.Execute("insert into OrderTransactionLog (id, orderNo, transactionNo, outno, status, payAmount, flag, isRefund, insertTime) values ('d2d2d2d2-0000-0000-0000-000000000001', 'DYPAYOUT', 'T9', 'OUT9', 1, 20, 'dy', 0, now())");
            // The original file is kept so that finally can write it back.
            string config = Path.Combine(site.SiteDir, "web.config"), keyed = File.ReadAllText(config);
            try
            {
                // Blanks the key's value attribute; the site counts as using it once a signed
                // notification is answered with "fail".
                Settings(config, keyed.Replace("value=\"" + SiteFixture.PayKey + "\"", "value=\"\""), "fail");
                var c = site.Client().Login().SafeVerify();
                Assert.Contains("转账失败", Approve(c, "13923000002"));
                Assert.Equal("2/3", Status(withdraw));

                c.Get("/admin/other/memberCenter/memberworkerwithdraw_list.aspx");
                c.Post("txtKey", "13923000003", "btnSearch", "x");
                // The row's refund button must carry the trade number, pay type 2 and the amount
                // with two decimals; the handler call below repeats them.
                Assert.Contains("refund('" + vip + "', 2, '30.00')", c.Html);
                c.Get("/admin/ajax/admin_ajax.ashx?action=workerviprefund&id=" + vip + "&p=2&amount=30.00");
                Assert.Contains("本地环境不办理退款", c.Html);
                Assert.Contains("\"status\":0", c.Html);
                // The VIP record keeps its status 1, so nothing was refunded.
                Assert.Equal("1", Q("select status from WorkerVIPAccountLog where orderTradeNo=@p0", vip));

                // The refund handler takes the transaction's id, which is looked up through the
                // alist action.
                string id = Ajax.Field(c.Get("/admin/ajax/DyOrder.ashx?action=alist&orderno=DYPAYOUT"), "id");
                string reply = c.PostForm("/admin/ajax/DyOrder.ashx?action=refund", "transactionId", id);
                Assert.NotEqual("0", Ajax.Field(reply, "code"));
                Assert.Equal("本地环境不办理退款", Ajax.Field(reply, "msg"));
                // The +0 makes the flag read back as a number, so an untouched row gives "0".
                Assert.Equal("0", Q("select isRefund+0 from OrderTransactionLog where id=@p0", id));
            }
            finally
            {
                // Runs even when an assertion fails, and waits until signatures verify again (""),
                // so later tests meet the keyed site.
                Settings(config, keyed, "");
            }
        }

        /// <summary>An Alipay notification signed with the test site's key (the stand-in's MD5 signature), as PaymentTests sends it.</summary>
        private string Notify(string page, string outTradeNo, string tradeStatus = "TRADE_SUCCESS")
        {
            // The trade number is lowercased, and the amount and notify_id are fixed; the
            // signature covers all of these fields.
            var p = new Dictionary<string, string> { { "out_trade_no", outTradeNo.ToLower() }, { "trade_no", "ALI" + outTradeNo }, { "trade_status", tradeStatus }, { "total_amount", "50.00" }, { "notify_id", "n1" } };
            p["sign"] = PaymentTests.Sign(p, SiteFixture.PayKey);
            using (var http = new HttpClient())
            {
                // Blocks on .Result and returns the reply body.
                return http.PostAsync("http://127.0.0.1:" + SiteFixture.SitePort + "/payment/" + page, new FormUrlEncodedContent(p)).Result.Content.ReadAsStringAsync().Result;
            }
        }

        [Fact]
        public void ARepeatedNotificationIsRecordedOnce()
        {
            string shipper = Guid.NewGuid().ToString(), driver = Guid.NewGuid().ToString(), worker = Guid.NewGuid().ToString(), group = Guid.NewGuid().ToString(), coupon = Guid.NewGuid().ToString();
            // Eight uppercase hex characters; each call's orderNo is its prefix followed by this.
            string no = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            site.Execute("insert into UserShipper (id, name, city, totalBalance) values (@p0, '重复货主', '北京市', 200)", shipper);
            site.Execute("insert into UserBusiness (id, name) values (@p0, '重复司机')", driver);
            site.Execute("insert into UserWorker (id, name) values (@p0, '重复工人')", worker);
            site.Execute("insert into WorkerVIPGroupSetting (id, name, serviceDay) values (@p0, '月卡', 30)", group);
            site.Execute("insert into Discount (id, no, [describe], getType, amount, totalCount, levelCount, timeOutDay, enabled, createTime) values (@p0, 9002, '重复福利券', 8, 20, 10, 10, 30, 1, now())", coupon);
            // Each tuple gives the page, the orderNo prefix, the transactionNo prefix, the flag (a
            // charge amount, coupon id, count or VIP group id), the ordertypes value and the
            // paying user.
            var calls = new[]
            {
                ("AlipayNotifyShipperCharge.aspx", "S", "S", "200", 0, shipper),
                ("AlipayNotifyWelfareDiscount.aspx", "F", "TF", coupon, 0, shipper),
                ("AlipayNotifyUserAward.aspx", "U", "cishuU", "5", 1, driver),
                ("AlipayNotifyUserAward.aspx", "V", "vipV", group, 1, driver),
                ("AlipayNotifyUserAwardWorker.aspx", "W", "cishuW", "5", 0, worker),
                ("AlipayNotifyUserAwardWorker.aspx", "X", "vipX", group, 0, worker)
            };
            foreach (var (page, prefix, transaction, flag, ordertypes, user) in calls)
            {
                // Only the "V" row's transaction number gets a trailing comma.
                site.Execute("insert into OrderTransactionLog (id, orderNo, transactionNo, status, flag, cartypeIds, ordertypes, sku, insertTime) values (uuid(), @p0, @p1, 0, @p2, '3,', @p3, 'sku1', now())",
                    prefix + no, transaction + no + (prefix == "V" ? "," : ""), flag, ordertypes);
                // The same notification is sent twice, and both must be acknowledged with
                // "success".
                Assert.Equal("success", Notify(page, prefix + no + "_" + user));
                Assert.Equal("success", Notify(page, prefix + no + "_" + user));
            }
            // The seeded 200 plus one 200 charge gives 400.00 and one coupon; crediting the repeat
            // would give 600.00|2.
            Assert.Equal("400.00|1", Q("select concat(totalBalance, '|', (select count(*) from UserDiscount where userId=@p0)) from UserShipper where id=@p0", shipper));
            // One count purchase of 5 and one VIP link; crediting the repeat would double both.
            Assert.Equal("5|1", Q("select concat(FreeSnapCount, '|', (select count(*) from UserVIPSettingCorrelation where userId=@p0)) from UserBusiness where id=@p0", driver));
            Assert.Equal("5|1", Q("select concat(FreeSnapCount, '|', (select count(*) from WorkerVIPSettingCorrelation where userId=@p0)) from UserWorker where id=@p0", worker));
        }
    }
}
