/*
 * Posts payment callbacks to the /payment pages over plain HTTP and checks both the response body
 * and the database rows each page should change. Every case first posts an unsigned notification,
 * or one signed with the wrong key, and checks that nothing changes. It then posts one signed with
 * SiteFixture.PayKey and checks the recorded payment. The Alipay and Baidu helpers send form posts
 * and Wx sends XML, all three signed by Sign, and the Order and Transaction helpers create the
 * OrderTransactionLog row that a callback refers to through its out_trade_no. Row reads results
 * back as pipe-joined text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The payment callbacks of /payment/. Each is posted once as the stand-in's default answers it (unsigned or signed
    /// with another key: not verified) and once signed with the test site's merchant key (verified).
    /// </summary>
    [Collection("site")]
    public class PaymentTests
    {
        private readonly SiteFixture site;
        private readonly HttpClient http;
        /// <summary>
        /// The exact body the WeChat pages return when a notification fails verification.
        /// </summary>
        private const string Wrong = "<xml><return_code><![CDATA[FAIL]]></return_code><return_msg><![CDATA[WxPayData签名验证错误!]]></return_msg></xml>";
        private const string WxOk = "<xml><return_code><![CDATA[SUCCESS]]></return_code><return_msg><![CDATA[OK]]></return_msg></xml>";
        /// <summary>
        /// The body the Baidu pages return when they accept a payment.
        /// </summary>
        private const string BaiduOk = "{\"errno\":0,\"msg\":\"success\",\"data\":{\"isConsumed\":2}}";

        public PaymentTests(SiteFixture site)
        {
            this.site = site;
            http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + SiteFixture.SitePort) };
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                // Lower-case hex of the MD5 of the UTF-8 text, with BitConverter's dashes removed.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
            }
        }

        /// <summary>The stand-ins' signature: non-empty parameters but the sign sorted by name, k=v joined by &, then &key=.</summary>
        internal static string Sign(IDictionary<string, string> p, string key)
        {
            // For example {b:"2", a:"1", c:""} with key K hashes "a=1&b=2&key=K", because the
            // empty value and any existing sign are left out and names are ordered ordinally.
            return Md5(string.Join("&", p.Where(x => x.Value != "" && x.Key != "sign").OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value)) + "&key=" + key);
        }

        private static Dictionary<string, string> Params(string[] kv)
        {
            var p = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2)
            {
                p[kv[i]] = kv[i + 1];
            }
            return p;
        }

        /// <summary>An Alipay or Baidu form callback; key null: unsigned.</summary>
        private string Form(string page, string key, params string[] kv)
        {
            var p = Params(kv);
            if (key != null)
            {
                // Baidu pages read the signature from rsaSign and the others from sign. It is
                // computed before being added, so it never signs itself.
                p[page.StartsWith("Baidu") ? "rsaSign" : "sign"] = Sign(p, key);
            }
            // Blocks on .Result and returns the raw response body.
            return http.PostAsync("/payment/" + page, new FormUrlEncodedContent(p)).Result.Content.ReadAsStringAsync().Result;
        }

        private string Ali(string page, string key, string outTradeNo, string amount = "50.00")
        {
            // The out_trade_no is lower-cased, so the verified cases show the page still finds the
            // upper-case transactionNo. trade_no keeps the original case and becomes the order's
            // transNo, ALI plus the transaction number.
            return Form(page, key, "out_trade_no", outTradeNo.ToLower(), "trade_no", "ALI" + outTradeNo, "trade_status", "TRADE_SUCCESS", "total_amount", amount, "total_fee", amount, "notify_id", "n1");
        }

        private string Baidu(string page, string key, string tpOrderId, string fen = "5000")
        {
            // tpOrderId is the transaction number the page looks up, and orderId, BD plus it, is
            // what ends up in transNo.
            return Form(page, key, "orderId", "BD" + tpOrderId, "tpOrderId", tpOrderId, "payMoney", fen, "status", "2");
        }

        /// <summary>A WeChat Pay XML notification; key null: unsigned.</summary>
        private string Wx(string page, string key, string outTradeNo, string returnCode = "SUCCESS", string attach = "a")
        {
            var p = Params(new[] { "return_code", returnCode, "result_code", "SUCCESS", "transaction_id", "WX" + outTradeNo, "out_trade_no", outTradeNo, "total_fee", "5000", "attach", attach });
            if (key != null)
            {
                // The WeChat signature is the same MD5 in upper case.
                p["sign"] = Sign(p, key).ToUpper();
            }
            // Each parameter becomes a CDATA element in the order the dictionary enumerates them.
            string xml = "<xml>" + string.Concat(p.Select(x => "<" + x.Key + "><![CDATA[" + x.Value + "]]></" + x.Key + ">")) + "</xml>";
            return http.PostAsync("/payment/" + page, new StringContent(xml, Encoding.UTF8, "text/xml")).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The first row of a query, its columns joined by |.</summary>
        private string Row(string sql, params object[] args)
        {
            using (var conn = site.Db())
            using (var cmd = new MySql.Data.MySqlClient.MySqlCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                using (var r = cmd.ExecuteReader())
                {
                    // DBNull converts to an empty string, so a null column leaves an empty field.
                    // An unpaid order therefore reads 0|status|| with no payType or transNo, and
                    // the method returns null when there is no row.
                    return r.Read() ? string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))) : null;
                }
            }
        }

        private static string No(string prefix)
        {
            // The prefix plus the first 10 hex digits of a new GUID in upper case, so each test
            // gets its own numbers.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        }

        /// <summary>An order and its payment transaction (transactionNo T+orderNo); returns the order number.</summary>
        private string Order(int orderTypes, int status, string flag = null, string shipperId = null)
        {
            string no = No("O");
            // Every order starts unpaid, and its payment row uses the transaction number T plus
            // the order number.
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, isPay, shipperId, createTime) values (uuid(), @p0, @p1, @p2, 0, @p3, now())", no, orderTypes, status, shipperId);
            Transaction(no, "T" + no, flag);
            return no;
        }

        private void Transaction(string orderNo, string transactionNo, string flag = null, string cartypeIds = null, int ordertypes = 0)
        {
            // Every transaction starts at status 0. The tests use flag to carry the amount, group
            // id, coupon id or area name that a callback should apply.
            site.Execute("insert into OrderTransactionLog (id, orderNo, transactionNo, status, flag, cartypeIds, ordertypes, sku, insertTime) values (uuid(), @p0, @p1, 0, @p2, @p3, @p4, 'sku1', now())", orderNo, transactionNo, flag, cartypeIds, ordertypes);
        }

        private string TransactionStatus(string orderNo)
        {
            return Row("select status from OrderTransactionLog where orderNo=@p0", orderNo);
        }

        private string Paid(string orderNo)
        {
            return Row("select isPay, status, payType, transNo from [Order] where orderNo=@p0", orderNo);
        }

        [Theory]
        [InlineData("AlipayNotify.aspx", 1, 10901, null, "1|11000|2")]
        [InlineData("AlipayNotify.aspx", 3, 10901, null, "1|30700|2")]
        [InlineData("AlipayMiniPragramNotify.aspx", 1, 10901, null, "1|11000|6")]
        [InlineData("AlipayMiniPragramNotifyBargain.aspx", 1, 0, null, "1|10000|2")]
        [InlineData("AlipayMiniPragramNotifyPayResetOrder.aspx", 1, 9999, null, "2|10000|2")]
        [InlineData("AlipayMiniPragramNotifyPre.aspx", 2, 0, null, "2|20000|6")]
        [InlineData("AlipayNotifyOrderBargainPay.aspx", 1, 10901, null, "1|11000|2")]
        [InlineData("AlipayNotifyPayResetOrder.aspx", 1, 9999, null, "2|10000|2")]
        [InlineData("AlipayNotifyPre.aspx", 1, 0, null, "2|10000|2")]
        [InlineData("AlipayNotifyPre.aspx", 1, 10901, "alipaypre", "2|10902|2")]
        public void AlipayOrderPaymentIsRecordedOnlyWhenVerified(string page, int orderTypes, int status, string flag, string paid)
        {
            string no = Order(orderTypes, status, flag);
            // An unsigned notification and one signed with the wrong key both get "fail", and the
            // transaction and order stay untouched.
            Assert.Equal("fail", Ali(page, null, "T" + no));
            Assert.Equal("fail", Ali(page, "another-key", "T" + no));
            Assert.Equal("0", TransactionStatus(no));
            Assert.Equal("0|" + status + "||", Paid(no));

            // a signed notification of less than the payment's amount pays nothing
            site.Execute("update OrderTransactionLog set payAmount=50 where orderNo=@p0", no);
            Assert.Equal("fail", Ali(page, SiteFixture.PayKey, "T" + no, "0.01"));
            Assert.Equal("0|" + status + "||", Paid(no));

            Assert.Equal("success", Ali(page, SiteFixture.PayKey, "T" + no));
            Assert.Equal("1", TransactionStatus(no));
            // The expected isPay|status|payType is followed by transNo, ALI plus the transaction
            // number. For example "1|11000|2" becomes 1|11000|2|ALIT plus the order number.
            Assert.Equal(paid + "|ALIT" + no, Paid(no));
        }

        [Theory]
        [InlineData("bargain", 1, 0, "1|10000")]
        [InlineData("bdpre", 1, 10901, "2|10902")]
        [InlineData(null, 3, 10901, "1|30700")]
        [InlineData(null, 2, 0, "2|20000")]
        [InlineData(null, 1, 10901, "1|11000")]
        public void BaiduOrderPaymentIsRecordedOnlyWhenVerified(string flag, int orderTypes, int status, string paid)
        {
            string no = Order(orderTypes, status, flag);
            Assert.Equal("fail", Baidu("BaiduMiniProgramPayNotity.aspx", null, "t" + no));
            Assert.Equal("0|" + status + "||", Paid(no));

            Assert.Equal(BaiduOk, Baidu("BaiduMiniProgramPayNotity.aspx", SiteFixture.PayKey, "t" + no));
            Assert.Equal("1", TransactionStatus(no));
            // The Baidu pages record payType 5, and transNo is BD plus the lower-t transaction
            // number.
            Assert.Equal(paid + "|5|BDt" + no, Paid(no));
        }

        [Theory]
        [InlineData("WxScanNotify.aspx", 10901, "1|11000")]
        [InlineData("WxNotityOrderBargain.aspx", 0, "1|10000")]
        [InlineData("WxNotityPayPre.aspx", 9999, "2|10000")]
        public void WeChatOrderPaymentIsRecordedOnlyWhenVerified(string page, int status, string paid)
        {
            string no = Order(1, status);
            Assert.Equal(Wrong, Wx(page, null, "T" + no));
            // A notification whose return_code is FAIL gets the same failure body when it is
            // unsigned.
            Assert.Equal(Wrong, Wx(page, null, "T" + no, returnCode: "FAIL"));
            Assert.Equal("0|" + status + "||", Paid(no));

            Assert.Equal(WxOk, Wx(page, SiteFixture.PayKey, "T" + no));
            Assert.Equal("1", TransactionStatus(no));
            // The WeChat pages record payType 1 with transNo WX plus the transaction number.
            Assert.Equal(paid + "|1|WXT" + no, Paid(no));
        }

        [Theory]
        [InlineData("AlipayNotifyBond.aspx", "BOND", "UserBusiness", "bondStatus", 0)]
        [InlineData("AlipayNotifyServiceFee.aspx", "SERVICE", "UserBusiness", "serviceStatus", 4)]
        [InlineData("AlipayNotifySettledFee.aspx", "SETTLE", "UserBusiness", "SettledStatus", 6)]
        [InlineData("AlipayNotifyWorkerBond.aspx", "WBOND", "UserWorker", "bondStatus", 2)]
        [InlineData("AlipayNotifyWorkerSettledFee.aspx", "WSETTLE", "UserWorker", "SettledStatus", 8)]
        public void BondAndFeesAreRecordedOnceWhenVerified(string page, string prefix, string table, string column, int bargainType)
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into [" + table + "] (id, name) values (@p0, '缴费人')", id);
            // The out_trade_no is a page-specific prefix followed by the payer's id.
            Assert.Equal("fail", Ali(page, null, prefix + id));
            Assert.Equal("0", Row("select " + column + " from [" + table + "] where id=@p0", id));

            Assert.Equal("success", Ali(page, SiteFixture.PayKey, prefix + id, "99.00"));
            // The second verified post still answers success but writes no second BargainLog row,
            // as the count of 1 shows.
            Assert.Equal("success", Ali(page, SiteFixture.PayKey, prefix + id, "99.00"));
            Assert.Equal("1", Row("select " + column + " from [" + table + "] where id=@p0", id));
            Assert.Equal("1|" + bargainType + "|99.00|支付宝支付", Row("select count(*), max(bargainType), max(amount), max(remark) from BargainLog where userId=@p0", id));
        }

        [Fact]
        public void TopUpsRaiseTheEnterpriseAndShipperBalances()
        {
            string enterprise = Guid.NewGuid().ToString(), shipper = Guid.NewGuid().ToString(), a = No("E"), b = No("E"), s = No("S");
            site.Execute("insert into EnterpriseSetting (id, name, balance) values (@p0, '充值企业', 100)", enterprise);
            site.Execute("insert into UserShipper (id, name, totalBalance) values (@p0, '充值货主', 10)", shipper);
            long chargeA = Convert.ToInt64(site.Scalar("insert into EnterpriseRechargeRecord (enterpriseId, amount, status, createTime) values (@p0, 500, 0, now()); select last_insert_id()", enterprise));
            long chargeB = Convert.ToInt64(site.Scalar("insert into EnterpriseRechargeRecord (enterpriseId, amount, status, createTime) values (@p0, 300, 0, now()); select last_insert_id()", enterprise));
            // The flag holds the amount that is credited: the enterprise goes from 100 + 600 + 300
            // to 1000 and the shipper from 10 + 120 to 130. Neither the recharge records' 500 and
            // 300 nor the notified 50.00 are used for the balances.
            Transaction(a, "T" + a, "600");
            Transaction(b, "T" + b, "300");
            Transaction(s, "T" + s, "120");

            Assert.Equal("fail", Ali("AlipayNotifyCompanyCharge.aspx", null, a + "_" + chargeA));
            Assert.Equal("fail", Baidu("BaiduMiniProgramCompanyCharge.aspx", null, "t" + b + "_" + chargeB));
            Assert.Equal("fail", Ali("AlipayNotifyShipperCharge.aspx", null, s + "_" + shipper));
            Assert.Equal("100.00|10.00", Row("select e.balance, s.totalBalance from EnterpriseSetting e, UserShipper s where e.id=@p0 and s.id=@p1", enterprise, shipper));

            Assert.Equal("success", Ali("AlipayNotifyCompanyCharge.aspx", SiteFixture.PayKey, a + "_" + chargeA));
            Assert.Equal(BaiduOk, Baidu("BaiduMiniProgramCompanyCharge.aspx", SiteFixture.PayKey, "t" + b + "_" + chargeB));
            Assert.Equal("success", Ali("AlipayNotifyShipperCharge.aspx", SiteFixture.PayKey, s + "_" + shipper));
            Assert.Equal("1000.00|130.00", Row("select e.balance, s.totalBalance from EnterpriseSetting e, UserShipper s where e.id=@p0 and s.id=@p1", enterprise, shipper));
            // Each recharge record is marked paid with its page's payType, 2 for Alipay and 5 for
            // Baidu, and with the trade number the notification carried.
            Assert.Equal("1|2|ALI" + a + "_" + chargeA + ";1|5|BDt" + b + "_" + chargeB, Row("select group_concat(concat(status, '|', payType, '|', tradeNo) order by id separator ';') from EnterpriseRechargeRecord where enterpriseId=@p0", enterprise));
            Assert.Equal("1|1|1", Row("select (select status from OrderTransactionLog where orderNo=@p0), (select status from OrderTransactionLog where orderNo=@p1), (select status from OrderTransactionLog where orderNo=@p2)", a, b, s));
        }

        [Fact]
        public void VipAndAwardPackagesAreGrantedWhenVerified()
        {
            string driver = Guid.NewGuid().ToString(), worker = Guid.NewGuid().ToString(), group = Guid.NewGuid().ToString();
            string snaps = No("U"), vip = No("U"), workerSnaps = No("W"), workerVip = No("W"), left = No("L");
            site.Execute("insert into UserBusiness (id, name) values (@p0, '会员司机')", driver);
            site.Execute("insert into UserWorker (id, name, areaName, city) values (@p0, '会员工人', '旧区', '旧城')", worker);
            site.Execute("insert into WorkerVIPGroupSetting (id, name, serviceDay) values (@p0, '月卡', 30)", group);
            site.Execute("insert into WorkerVIPSettingCorrelation (id, userId, amount, createTime) values (uuid(), @p0, 10, now() - interval 1 day)", worker);
            // Transactions prefixed cishu carry a snap count in flag, and those prefixed vip carry
            // the group id. The left transaction carries the new area and city joined by a dash.
            Transaction(snaps, "cishu" + snaps, "5", null, 2);
            Transaction(vip, "vip" + vip + ",", group, "3,", 1);
            Transaction(workerSnaps, "cishu" + workerSnaps, "4");
            Transaction(workerVip, "vip" + workerVip, group);
            Transaction(left, left + "_" + worker.ToUpper(), "新区-新城");
            var calls = new[] { ("AlipayNotifyUserAward.aspx", snaps + "_" + driver), ("AlipayNotifyUserAward.aspx", vip + "_" + driver), ("AlipayNotifyUserAwardWorker.aspx", workerSnaps + "_" + worker), ("AlipayNotifyUserAwardWorker.aspx", workerVip + "_" + worker), ("AlipayNotifyLeftVip.aspx", left + "_" + worker) };
            string Driver() => Row("select FreeSnapCount2, isVIPUser+0, (select count(*) from UserVIPSettingCorrelation where userId=@p0) from UserBusiness where id=@p0", driver);
            string Worker() => Row("select FreeSnapCount, isVIPUser+0, areaName, city, (select group_concat(concat(amount, '/', serviceDays) order by amount) from WorkerVIPSettingCorrelation where userId=@p0) from UserWorker where id=@p0", worker);

            foreach (var (page, outTradeNo) in calls)
            {
                Assert.Equal("fail", Ali(page, null, outTradeNo));
            }
            Assert.Equal("0|0|0", Driver());
            Assert.Equal("0|0|旧区|旧城|10.00/0", Worker());

            foreach (var (page, outTradeNo) in calls)
            {
                Assert.Equal("success", Ali(page, SiteFixture.PayKey, outTradeNo));
            }
            Assert.Equal("5|1|1", Driver());
            Assert.Equal(group + "|50.00", Row("select userVIPGroupSettingId, amount from UserVIPSettingCorrelation where userId=@p0", driver));
            // The worker gets 4 snaps, VIP, and the area from the flag with its city part. Its old
            // 10.00 row becomes 60.00, which is 10 plus the notified 50.00, and the group adds a
            // 50.00 row for 30 days.
            Assert.Equal("4|1|新区-新城|新城|50.00/30,60.00/0", Worker());
            Assert.Equal("success", Ali("AlipayNotifyLeftVip.aspx", SiteFixture.PayKey, left + "_" + worker));
            // Repeating the verified left-VIP notification changes nothing.
            Assert.Equal("4|1|新区-新城|新城|50.00/30,60.00/0", Worker());
        }

        [Fact]
        public void ClothesOrdersArePaidWhenVerified()
        {
            string ali = No("C"), wx = No("C"), wxDriver = No("C");
            foreach (var no in new[] { ali, wx, wxDriver })
            {
                site.Execute("insert into WorkClothesOrder (OrderNo, TransactionNo, PayStatus, Amount, CreateTime) values (@p0, @p1, 0, 99, now())", "G" + no, "T" + no);
            }
            Transaction(ali, "T" + ali, null, "2");
            Transaction(wx, "T" + wx, null, "1");
            Transaction(wxDriver, "T" + wxDriver);
            // The order-by clauses put the Alipay order first and the first WeChat order second,
            // so the three PayStatus/UserType pairs read back in a fixed order.
            string Clothes() => Row("select group_concat(concat(PayStatus, '/', UserType) order by OrderNo = @p0 desc, OrderNo = @p1 desc) from WorkClothesOrder where OrderNo in (@p0, @p1, @p2)", "G" + ali, "G" + wx, "G" + wxDriver);

            Assert.Equal("fail", Ali("AlipayNotifyClothes.aspx", null, ali + "_1"));
            Assert.Equal(Wrong, Wx("WxNotityClothes.aspx", null, wx));
            Assert.Equal(Wrong, Wx("WxNotityClothesDriver.aspx", null, wxDriver));
            Assert.Equal("0/0,0/0,0/0", Clothes());

            Assert.Equal("success", Ali("AlipayNotifyClothes.aspx", SiteFixture.PayKey, ali + "_1"));
            Assert.Equal(WxOk, Wx("WxNotityClothes.aspx", SiteFixture.PayKey, wx));
            Assert.Equal(WxOk, Wx("WxNotityClothesDriver.aspx", SiteFixture.PayKey, wxDriver));
            // UserType is taken from the transaction's cartypeIds, 2 and 1, and is 3 for the
            // driver page's transaction, which has none.
            Assert.Equal("1/2,1/1,1/3", Clothes());
        }

        [Fact]
        public void InfoFeeWelfareCouponAndContactFeeAreRecordedWhenVerified()
        {
            string shipper = Guid.NewGuid().ToString(), worker = Guid.NewGuid().ToString(), coupon = Guid.NewGuid().ToString();
            string info = Order(1, 0, null, shipper.ToUpper()), welfare = No("F"), contact = No("R");
            site.Execute("insert into UserShipper (id, name, city) values (@p0, '福利货主', '北京市')", shipper);
            site.Execute("insert into Discount (id, no, [describe], getType, amount, totalCount, levelCount, timeOutDay, enabled, createTime) values (@p0, 9001, '福利券', 8, 20, 10, 10, 30, 1, now())", coupon);
            site.Execute("insert into WorkerTelAccountLog (id, userId, tradeNo, status, createTime) values (uuid(), @p0, @p1, 0, now())", worker, contact);
            Transaction(welfare, "T" + welfare, coupon);
            Transaction(contact, "T" + contact);
            // Null subqueries become empty fields, which is why nothing paid reads as "0||".
            string Rows() => Row("select (select isPay from [Order] where orderNo=@p0), (select group_concat(concat(amount, '/', getType, '/', city)) from UserDiscount where userId=@p1), (select concat(status, '/', orderNo, '/', amount) from WorkerTelAccountLog where tradeNo=@p2)", info, shipper, contact);

            Assert.Equal("fail", Ali("AlipayNotifyInfoPay.aspx", null, info + "_" + shipper));
            Assert.Equal("fail", Ali("AlipayNotifyWelfareDiscount.aspx", null, welfare + "_" + shipper));
            Assert.Equal(Wrong, Wx("WxNotityRecruitPay.aspx", null, "T" + contact, attach: "ORD1"));
            Assert.Equal("0||", Rows());

            Assert.Equal("success", Ali("AlipayNotifyInfoPay.aspx", SiteFixture.PayKey, info + "_" + shipper));
            Assert.Equal("success", Ali("AlipayNotifyWelfareDiscount.aspx", SiteFixture.PayKey, welfare + "_" + shipper));
            Assert.Equal(WxOk, Wx("WxNotityRecruitPay.aspx", SiteFixture.PayKey, "T" + contact, attach: "ORD1"));
            // The order is paid, the coupon is granted at 20.00 with getType 8 and the shipper's
            // city, and the contact fee log takes status 1, the attach value as its orderNo, and
            // 50.00 from total_fee 5000.
            Assert.Equal("1|20.00/8/北京市|1/ORD1/50.00", Rows());
            Assert.Equal("1|1|1", Row("select (select status from OrderTransactionLog where orderNo=@p0), (select status from OrderTransactionLog where orderNo=@p1), (select status from OrderTransactionLog where orderNo=@p2)", info, welfare, contact));
        }

        [Fact]
        public void VerifiedCallbacksForNoKnownPaymentOrUnpaidStatusChangeNothing()
        {
            string no = Order(1, 10901);
            // A post with no parameters, and verified posts for an unknown payment, are refused.
            Assert.Equal("fail", Form("AlipayNotify.aspx", null));
            Assert.Equal("fail", Ali("AlipayNotify.aspx", SiteFixture.PayKey, "TNOSUCHPAYMENT"));
            // A verified notification whose trade_status is WAIT_BUYER_PAY gets an empty body, and
            // the assertions after it show the order and transaction unchanged.
            Assert.Equal("", Form("AlipayNotify.aspx", SiteFixture.PayKey, "out_trade_no", "T" + no, "trade_no", "A1", "trade_status", "WAIT_BUYER_PAY"));
            Assert.Equal("fail", Baidu("BaiduMiniProgramPayNotity.aspx", SiteFixture.PayKey, "TNOSUCHPAYMENT"));
            Assert.Equal("<xml><return_code><![CDATA[FAIL]]></return_code><return_msg><![CDATA[]]></return_msg></xml>", Wx("WxScanNotify.aspx", SiteFixture.PayKey, "TNOSUCHPAYMENT"));
            Assert.Equal("0|10901||", Paid(no));
            Assert.Equal("0", TransactionStatus(no));
        }
    }
}
