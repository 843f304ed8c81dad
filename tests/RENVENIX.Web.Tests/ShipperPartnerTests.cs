/*
 * Tests the admin user pages, mostly WebForms pages driven by postbacks, for shippers, partners,
 * salesmen, inviters, drivers, discount grants, statistics and recruitment. Admin logs in a fresh
 * client and loads a page. The Post calls that follow take no path and act on the page loaded
 * last, so every Get must come before the posts meant for it. The Shipper and Order helpers insert
 * rows through @p0-style parameters with fixed defaults, such as a known password and salt,
 * terminal type 2 and fixed start coordinates, that several assertions rely on. Seeded names start
 * with 十测 and ids are distinct per test, so searches skip rows from other tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>The shipper, partner and recruitment pages of src/user.</summary>
    [Collection("site")]
    public class ShipperPartnerTests
    {
        private readonly SiteFixture site;

        public ShipperPartnerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Each call returns a new logged-in client, so tests do not share session state such as
        /// the last opened worker.
        /// </summary>
        private AdminClient Admin(string path)
        {
            var c = site.Client().Login();
            c.Get(path);
            return c;
        }

        /// <summary>
        /// Defaults to pwd 'old' and salt 's', so a test can check either that the password stays
        /// unchanged or that it becomes sha2 of the new password followed by 's'.
        /// </summary>
        private void Shipper(string id, string name, string tel, int isLock = 0, string city = "十测市", string created = "2019-03-01", int terminal = 2)
        {
            site.Execute("insert into UserShipper (id, name, tel, pwd, salt, sex, city, isLock, terminalType, createTime) values (@p0, @p1, @p2, 'old', 's', 1, @p3, @p4, @p5, @p6)",
                id, name, tel, city, isLock, terminal, created);
        }

        private void Order(string no, string shipperId, int types, int status, int cancel, string city = "十测市", string created = "2019-03-02")
        {
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, cancelStatus, areaName, shipperId, yhId, yhTel, TerminalType, createTime, StartAddressesLat, StartAddressesLng, totalAmount) " +
                "values (uuid(), @p0, @p1, @p2, @p3, @p4, @p5, @p5, '13910000001', 2, @p6, 39.9, 116.4, 88)", no, types, status, cancel, city, shipperId, created);
        }

        private object Scalar(string sql, params object[] args)
        {
            return site.Scalar(sql, args);
        }

        [Fact]
        public void ShipperListSearchesFiltersDeletesAndExports()
        {
            Shipper("10000000-0000-0000-0000-000000000001", "十测甲", "13910000001");
            Shipper("10000000-0000-0000-0000-000000000002", "十测乙", "13910000002", isLock: 1);
            // A login token for the locked shipper lets the delete step prove that tokens are
            // removed along with the account.
            site.Execute("insert into LoginToken (id, userId, type, token, createTime) values (uuid(), '10000000-0000-0000-0000-000000000002', 1, 't', now())");
            var c = Admin("/admin/user/shipper_list.aspx");
            c.Post("txtKey", "十测", "btnSearch", "x");
            Assert.Contains("13910000001", c.Html);
            Assert.Contains("13910000002", c.Html);
            // Changing ddlLock is posted as an autopostback named in __EVENTTARGET. Value 1 keeps
            // only the locked shipper, which then becomes the first repeater row.
            c.Post("txtKey", "十测", "ddlLock", "1", "__EVENTTARGET", "ddlLock", "__EVENTARGUMENT", "");
            Assert.DoesNotContain("13910000001", c.Html);
            // Ticks the checkbox of the first row, which after the lock filter is the locked
            // shipper, and raises btnDelete. The page deletes the shipper and its tokens and
            // writes a ManagerLog remark.
            c.Post("rptList$ctl00$chkId", "on", "__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "");
            Assert.Contains("删除数据成功！", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from UserShipper where tel='13910000002'")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from LoginToken where userId='10000000-0000-0000-0000-000000000002'")));
            Assert.Equal("删除货主", Scalar("select remark from ManagerLog order by id desc limit 1"));

            var export = site.Client().Login();
            export.Get("/admin/user/shipper_list.aspx");
            // The export answers with the file instead of the page, which is why it contains no
            // form tag.
            export.Post("txtKey", "13910000001", "ddlLock", "-1", "btnExport", "x");
            Assert.Contains("13910000001", export.Html);
            Assert.DoesNotContain("<form", export.Html);

            // The export holds every matching shipper, not one page; an admin tied to a city gets only that city's.
            for (int i = 0; i < 11; i++)
            {
                // Adds 11 shippers in the default city and one more in another city. Tel numbers
                // come from i.ToString("D2"), for example i = 3 gives 13910000103. All 12 match
                // the keyword, so the sheet, after skipping its header row, has 12 rows.
                Shipper(Guid.NewGuid().ToString(), "十测导" + i, "139100001" + i.ToString("D2"));
            }
            Shipper(Guid.NewGuid().ToString(), "十测导外", "13910000199", city: "十测外市", created: "2019-04-01");
            export.Get("/admin/user/shipper_list.aspx");
            Assert.Equal(12, Xls.Sheet(export.Download("txtKey", "十测导", "ddlLock", "-1", "btnExport", "x")).Skip(1).Count());
            // A manager bound to the default city by areaname, with the password stored as sha2 of
            // the password followed by the salt. Its export drops the shipper from the other city
            // and leaves 11 rows.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time, areaname) values (1, 1, 'areaadmin10', sha2(concat('pass', 's'), 256), 's', '十测市经理', 0, now(), '十测市')");
            var area = site.Client().Login("areaadmin10", "pass", "十测市经理");
            area.Get("/admin/user/shipper_list.aspx");
            var rows = Xls.Sheet(area.Download("txtKey", "十测导", "ddlLock", "-1", "btnExport", "x")).Skip(1).ToList();
            Assert.Equal(11, rows.Count);
            Assert.DoesNotContain(rows, r => r[0] == "十测导外");
        }

        [Fact]
        public void ShipperLookCancelsRestoresAndSetsTheSpecialProviders()
        {
            Shipper("10000000-0000-0000-0000-000000000011", "十测设", "13910000011");
            site.Execute("insert into UserBusiness (id, name, tel, createTime) values (uuid(), '十测司机', '13810000011', now())");
            site.Execute("insert into LoginToken (id, userId, type, token, createTime) values (uuid(), '10000000-0000-0000-0000-000000000011', 1, 't', now())");
            var c = Admin("/admin/user/shipper_look.aspx?id=10000000-0000-0000-0000-000000000011");
            // rbZhuxiao 1 cancels the account: the tel gets a suffix, the empty txtPwd leaves pwd
            // unchanged, and the shipper's login tokens are deleted. The special business is given
            // as a driver tel and is stored as that UserBusiness id.
            c.Post("rbZhuxiao", "1", "txtPwd", "", "txtSpecialBusiness", "13810000011", "txtSpecialWorker", "", "btnSubmit", "x");
            Assert.Contains("修改成功！", c.Html);
            Assert.Equal("13910000011zhuxiao", Scalar("select tel from UserShipper where name='十测设'"));
            Assert.Equal("old", Scalar("select pwd from UserShipper where name='十测设'"));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from LoginToken where userId='10000000-0000-0000-0000-000000000011'")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from UserShipper s join UserBusiness b on b.id=s.SpecialBusinessId where b.tel='13810000011'")));

            c.Get("/admin/user/shipper_look.aspx?id=10000000-0000-0000-0000-000000000011");
            // Reloading the page shows the stored business as its tel again.
            Assert.Equal("13810000011", c.Value("txtSpecialBusiness"));
            // rbZhuxiao 0 restores the plain tel. The new password is stored as sha2 of the
            // password plus the salt, so 'new-pass' with salt 's' hashes 'new-passs'. The empty
            // business field resets SpecialBusinessId to the value checked below.
            c.Post("rbZhuxiao", "0", "txtPwd", "new-pass", "txtSpecialBusiness", "", "btnSubmit", "x");
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from UserShipper where tel='13910000011' and pwd=sha2('new-passs', 256) and SpecialBusinessId='00000000-0000-0000-0000-000000000000'")));
        }

        [Fact]
        public void ShipperEditShowsOrdersAndMessagesAndClearsSmsCodes()
        {
            Shipper("10000000-0000-0000-0000-000000000021", "十测详", "13910000021");
            Order("T10-21", "10000000-0000-0000-0000-000000000021", 1, 11000, 0);
            site.Execute("insert into Message (id, title, content, messageType, userId, createTime) values (uuid(), '十测通知', '内容', 4, '10000000-0000-0000-0000-000000000021', now())");
            // Two codes for different tels; the clear button must delete only the code for the
            // shipper's tel.
            site.Execute("insert into sms (id, tel, code, createTime) values (uuid(), '13910000021', '1', now()), (uuid(), '13910000022', '2', now())");
            var c = Admin("/admin/user/shipper_edit.aspx?id=10000000-0000-0000-0000-000000000021");
            Assert.Equal("十测详", c.Text("shipperName"));
            Assert.Contains("T10-21", c.Html);
            Assert.Contains("十测通知", c.Html);
            c.Post("Button1", "x");
            Assert.Contains("清除成功！", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from sms where tel='13910000021'")));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from sms where tel='13910000022'")));
        }

        [Fact]
        public void ShipperMsgWritesAPrivateMessageForTheShipper()
        {
            // No shipper row exists for this id, yet the page still writes the message. Both title
            // and content hold the posted text, with messageType 2.
            var c = Admin("/admin/user/shipperMsg.aspx?id=10000000-0000-0000-0000-000000000031&sendType=1");
            c.Post("txtFreezResult", "十测消息", "btnTuresh", "x");
            Assert.Equal("十测消息", Scalar("select content from Message where userId='10000000-0000-0000-0000-000000000031' and title='十测消息' and messageType=2"));
        }

        [Fact]
        public void ShipperSendMsgPushesDriversByDistanceAndWorkersByCity()
        {
            // OrderTypes 1 pushes to drivers and OrderTypes 3 to workers, and both orders use the
            // default city as areaName.
            Order("T10-41", "10000000-0000-0000-0000-000000000041", 1, 10000, 0);
            Order("T10-42", "10000000-0000-0000-0000-000000000041", 3, 10000, 0);
            site.Execute("insert into UserBusiness (id, name, tel, mobileId, createTime) values ('20000000-0000-0000-0000-000000000041', '十测近', '13810000041', 'reg-near', now()), ('20000000-0000-0000-0000-000000000042', '十测远', '13810000042', 'reg-far', now())");
            // The near driver stands about 0.01 degrees from the order's start point, while the
            // far one is hundreds of kilometres away, so only the near one is within push range.
            site.Execute("insert into DriverPoint (id, userId, lng, lat) values (uuid(), '20000000-0000-0000-0000-000000000041', 116.41, 39.91), (uuid(), '20000000-0000-0000-0000-000000000042', 121.4, 31.2)");
            // The worker's city matches the order's areaName, which is how workers are chosen for
            // T10-42.
            site.Execute("insert into UserWorker (id, name, tel, city, mobileId, createTime) values (uuid(), '十测工', '13710000041', '十测市', 'reg-worker', now())");
            var c = Admin("/admin/user/shipperSendMsg.aspx?id=T10-41");
            c.Post("btnTuresh", "x");
            c.Get("/admin/user/shipperSendMsg.aspx?id=T10-42");
            c.Post("btnTuresh", "x");
            string drivers = (string)Scalar("select group_concat(mobileId) from PushOrderRecordLog where orderNo='T10-41'");
            Assert.Contains("reg-near", drivers);
            Assert.DoesNotContain("reg-far", drivers);
            Assert.Equal("reg-worker", Scalar("select group_concat(mobileId) from PushOrderRecordLog where orderNo='T10-42'"));
            // Pushes are written to a tab-separated outbox file under App_Data. The field after a
            // tab is 2 for the driver push and 3 for the worker push, and each line ends with the
            // order number.
            string[] outbox = File.ReadAllLines(Path.Combine(site.SiteDir, "App_Data", "jpush-outbox.txt"));
            Assert.Contains(outbox, l => l.Contains("\t2\t") && l.Contains("reg-near") && !l.Contains("reg-far") && l.EndsWith("orderNo=T10-41"));
            Assert.Contains(outbox, l => l.Contains("\t3\treg-worker\t") && l.EndsWith("orderNo=T10-42"));
        }

        [Fact]
        public void SendDiscountRecordsAPendingGrantThatTheListShows()
        {
            Shipper("10000000-0000-0000-0000-000000000051", "十测券", "13910000051");
            // Only the discount with getType 3 is offered on the send page, while the getType 2
            // one is left out.
            site.Execute("insert into Discount (id, no, [describe], getType, amount, enabled, createTime) values ('40000000-0000-0000-0000-000000000051', 51, '十测发放券', 3, 10, 1, now()), (uuid(), 52, '十测分享券', 2, 5, 1, now())");
            var c = Admin("/admin/user/senddiscount.aspx?id=10000000-0000-0000-0000-000000000051");
            Assert.Contains("十测发放券", c.Html);
            Assert.DoesNotContain("十测分享券", c.Html);
            c.Post("sendDiscountSelect", "40000000-0000-0000-0000-000000000051", "txtResult", "十测补偿", "btnTuresh", "x");
            // Sending does not grant the discount directly. It records a pending grant with status
            // 0, the operator's user name and the reason.
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from PreSendDiscountRecord where userId='10000000-0000-0000-0000-000000000051' and discountId='40000000-0000-0000-0000-000000000051' and status=0 and operatorUser='admin' and reason='十测补偿'")));
            c.Get("/admin/user/senddiscount_list.aspx");
            // The list row shows shipper name, discount description, reason and operator, followed
            // by the unreviewed label for status 0.
            Assert.Matches("十测券</td><td>十测发放券</td><td>十测补偿</td>\\s*<td>admin</td><td>未审核", c.Html);
        }

        [Fact]
        public void ShipperStatisticsCountUsersFinishedAndCancelledOrders()
        {
            const string city = "十测统计市";
            // The city gets its own Area row so that ddlCity can offer it.
            site.Execute("insert into Area (id, cityId, name, status) values (uuid(), 9100, @p0, 1)", city);
            Shipper("10000000-0000-0000-0000-000000000061", "十测统计", "13910000061", city: city, created: "2019-03-01");
            // Both shippers are created inside the searched range. The second has terminal 3,
            // which matters for the ddlappType filter below.
            Shipper("10000000-0000-0000-0000-000000000062", "十测统计", "13910000062", city: city, created: "2019-03-10", terminal: 3);
            Order("T10-61", "10000000-0000-0000-0000-000000000061", 1, 11000, 0, city, "2019-03-02");
            Order("T10-62", "10000000-0000-0000-0000-000000000061", 1, 20800, 0, city, "2019-03-03");
            Order("T10-63", "10000000-0000-0000-0000-000000000061", 1, 10000, 1, city, "2019-03-04");
            // This order falls outside the searched range. Of the three inside it, one is
            // cancelled, so totalCount is 3 and 2 of 3 are finished: 66.67%.
            Order("T10-64", "10000000-0000-0000-0000-000000000061", 1, 11000, 0, city, "2019-05-01");
            var c = Admin("/admin/user/shipperdatastatistics_list.aspx");
            c.Post("txtStar", "2019-03-01", "txtEnd", "2019-03-31", "ddlappType", "-1", "ddlCity", city, "btnSearch", "x");
            Assert.Equal("2", c.Text("userCount"));
            Assert.Equal("3", c.Text("totalCount"));
            Assert.Equal("66.67%", c.Text("finishedPercentage"));
            c.Post("txtStar", "2019-03-01", "txtEnd", "2019-03-31", "ddlappType", "3", "ddlCity", city, "btnSearch", "x");
            Assert.Equal("1", c.Text("userCount"));
            // With ddlappType 3 only the second shipper counts, and it has no orders, so the
            // percentage shows 0.00% rather than failing on a zero total.
            Assert.Equal("0.00%", c.Text("finishedPercentage"));
        }

        [Fact]
        public void AddUserServiceAddsOrPromotesSalesmenAndRefusesTheOthers()
        {
            // 13610000072 already exists with zero balances and is promoted. 13610000073 has
            // orderAmount 10 and totalBalance 5, so it is refused.
            site.Execute("insert into UserPartner (id, name, tel, pwd, salt, channelUser, orderAmount, totalBalance, createTime, serviceInviteTime) values " +
                "(uuid(), '十测老', '13610000072', 'p', 's', 0, 0, 0, now(), now()), (uuid(), '十测余额', '13610000073', 'p', 's', 0, 10, 5, now(), now())");
            var c = Admin("/admin/user/addUserService.aspx?id=0");
            // The manager box is prefilled with the logged-in user name.
            Assert.Contains(">admin</textarea>", c.Html);
            c.Post("txtFreezResult", "13610000071", "txtName", "十测业务", "txtManager", "admin", "txtArea", "朝阳", "btnTuresh", "x");
            c.Post("txtFreezResult", "13610000072", "txtName", "十测升级", "txtManager", "admin", "txtArea", "海淀", "btnTuresh", "x");
            // A tel with no partner row creates one with pwd 'yw', channelUser 1, userLevel 1 and
            // the posted area.
            Assert.Equal("yw|1|1|朝阳", Scalar("select concat(pwd, '|', channelUser, '|', userLevel, '|', marketArea) from UserPartner where tel='13610000071'"));
            // An existing partner keeps its row but takes the posted name and area and becomes
            // channelUser 1.
            Assert.Equal("十测升级|1|海淀", Scalar("select concat(name, '|', channelUser, '|', marketArea) from UserPartner where tel='13610000072'"));
            c.Post("txtFreezResult", "13610000073", "txtName", "x", "btnTuresh", "x");
            Assert.Contains("该手机号账户下有余额，无法添加！", c.Html);
            // A second add of the same tel is refused, since it is already a salesman. The refused
            // balance account stays channelUser 0.
            c.Post("txtFreezResult", "13610000071", "txtName", "x", "btnTuresh", "x");
            Assert.Contains("该账户已经是业务员，无需添加！", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select channelUser from UserPartner where tel='13610000073'")));
        }

        [Fact]
        public void UserServiceListShowsSalesmenAndDeletesThem()
        {
            site.Execute("insert into UserPartner (id, name, tel, channelUser, createTime, serviceInviteTime) values ('50000000-0000-0000-0000-000000000081', '十测业务员', '13610000081', 1, now(), now()), (uuid(), '十测非业务', '13610000082', 0, now(), now())");
            site.Execute("insert into LoginToken (id, userId, type, token, createTime) values (uuid(), '50000000-0000-0000-0000-000000000081', 4, 't', now())");
            var c = Admin("/admin/user/userService_list.aspx");
            // The tel prefix matches both partners, but only channelUser 1 rows appear in this
            // list.
            c.Post("txtKey", "1361000008", "btnSearch", "x");
            Assert.Contains("13610000081", c.Html);
            Assert.DoesNotContain("13610000082", c.Html);
            // Deleting the salesman also removes its type 4 login token.
            c.Post("rptList$ctl00$chkId", "on", "__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "");
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from UserPartner where tel='13610000081'")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from LoginToken where userId='50000000-0000-0000-0000-000000000081'")));
        }

        [Fact]
        public void PartnerAndInviterListsFilterByCountsAndDeleteWithTheirTokens()
        {
            // The first partner has one child through parentId and the second has none, so
            // txtChildUserCount 1 keeps only the parent.
            site.Execute("insert into UserPartner (id, name, tel, city, isLock, parentId, createTime) values ('50000000-0000-0000-0000-000000000091', '十测合伙', '13610000091', '十测市', 0, null, '2019-01-01'), ('50000000-0000-0000-0000-000000000092', '十测下级', '13610000092', '十测市', 1, '50000000-0000-0000-0000-000000000091', '2019-01-02')");
            site.Execute("insert into PartnerOrder (id, partnerId, userId, tel, orderNo, amount, brokerage, status, createTime) values (uuid(), '50000000-0000-0000-0000-000000000091', 'u', '139', 'T10-91', 60, 6, 1, now()), (uuid(), '50000000-0000-0000-0000-000000000092', '50000000-0000-0000-0000-000000000091', '136', 'T10-92', 30, 3, 1, now())");
            site.Execute("insert into LoginToken (id, userId, type, token, createTime) values (uuid(), '50000000-0000-0000-0000-000000000092', 4, 't', now())");
            var c = Admin("/admin/user/userpartner.aspx");
            c.Post("txtKey", "十测", "txtChildUserCount", "1", "btnSearch", "x");
            Assert.Contains("13610000091", c.Html);
            Assert.DoesNotContain("13610000092", c.Html);
            // ddlLock 1 keeps only the locked child, which becomes the first row for the delete
            // that follows.
            c.Post("txtKey", "1361000009", "txtChildUserCount", "", "ddlLock", "1", "btnSearch", "x");
            Assert.DoesNotContain("13610000091", c.Html);
            c.Post("rptList$ctl00$chkId", "on", "__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "");
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from UserPartner where tel='13610000092'")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from LoginToken where userId='50000000-0000-0000-0000-000000000092'")));

            // The edit page lists PartnerOrder rows both where partnerId is the partner and where
            // userId is the partner, so T10-92 still shows after its partner was deleted.
            c.Get("/admin/user/partner_edit.aspx?id=50000000-0000-0000-0000-000000000091");
            Assert.Equal("十测合伙", c.Text("partnerName"));
            Assert.Contains("T10-91", c.Html);
            Assert.Contains("T10-92", c.Html);

            // The first inviter brought in a shipper who has one order; the second brought in
            // nobody. txtAddOrderCount 1 keeps only the first.
            site.Execute("insert into UserInviter (id, name, tel, isLock, createTime) values ('60000000-0000-0000-0000-000000000093', '十测邀请', '13510000093', 0, now()), (uuid(), '十测邀请空', '13510000094', 0, now())");
            site.Execute("insert into UserShipper (id, name, tel, inviterId, createTime) values ('10000000-0000-0000-0000-000000000093', '十测被邀', '13910000093', '60000000-0000-0000-0000-000000000093', now())");
            Order("T10-93", "10000000-0000-0000-0000-000000000093", 1, 10000, 0);
            site.Execute("insert into LoginToken (id, userId, type, token, createTime) values (uuid(), '60000000-0000-0000-0000-000000000093', 4, 't', now())");
            c.Get("/admin/user/userInviter.aspx");
            c.Post("txtKey", "十测邀请", "txtAddOrderCount", "1", "btnSearch", "x");
            Assert.Contains("13510000093", c.Html);
            Assert.DoesNotContain("13510000094", c.Html);
            c.Post("rptList$ctl00$chkId", "on", "__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "");
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from UserInviter where tel='13510000093'")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from LoginToken where userId='60000000-0000-0000-0000-000000000093'")));
        }

        [Fact]
        public void PartnerEditClearsTheSmsCodesOfThePartner()
        {
            site.Execute("insert into UserPartner (id, name, tel, createTime) values ('50000000-0000-0000-0000-000000000101', '十测短信', '13610000101', now())");
            site.Execute("insert into sms (id, tel, code, createTime) values (uuid(), '13610000101', '1', now())");
            var c = Admin("/admin/user/partner_edit.aspx?id=50000000-0000-0000-0000-000000000101");
            c.Post("Button1", "x");
            Assert.Contains("清除成功！", c.Html);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from sms where tel='13610000101'")));
        }

        [Fact]
        public void UserListSearchesAndDeletesDriverAccounts()
        {
            site.Execute("insert into UserBusiness (id, name, tel, status, isLock, createTime) values (uuid(), '十测账号甲', '13810000111', 0, 0, now()), (uuid(), '十测账号乙', '13810000112', 1, 1, now())");
            var c = Admin("/admin/user/user_list.aspx");
            // Filtering on status 1 alone, then on lock 1 alone, must each leave only the second
            // account, which has both set.
            foreach (var filter in new[] { new[] { "1", "-1" }, new[] { "-1", "1" } })
            {
                c.Post("txtKey", "十测账号", "ddlStatus", filter[0], "ddlLock", filter[1], "btnSearch", "x");
                Assert.Contains("十测账号乙", c.Html);
                Assert.DoesNotContain("十测账号甲", c.Html);
            }
            c.Post("txtKey", "13810000112", "ddlLock", "-1", "btnSearch", "x");
            Assert.Contains("十测账号乙", c.Html);
            Assert.DoesNotContain("十测账号甲", c.Html);
            c.Post("rptList$ctl00$chkId", "on", "__EVENTTARGET", "btnDelete", "__EVENTARGUMENT", "");
            // After deleting the first row, only the other account remains under the prefix.
            Assert.Equal("十测账号甲", Scalar("select group_concat(name) from UserBusiness where name like '十测账号%'"));
            Assert.Equal("删除用户", Scalar("select remark from ManagerLog order by id desc limit 1"));
        }

        [Fact]
        public void OrderMsgShowsTheOrder()
        {
            // Status 11000 is shown on this page as 支付完成.
            Order("T10-121", "10000000-0000-0000-0000-000000000121", 1, 11000, 0);
            var c = Admin("/admin/user/orderMsg.aspx?id=T10-121");
            Assert.Contains("T10-121", c.Html);
            Assert.Contains("支付完成", c.Html);
            c.Get("/admin/user/orderMsg.aspx?id=T10-none");
            // An unknown order number shows the not-found text instead of an error.
            Assert.Equal("订单不存在", c.Text("notFound"));
        }

        [Fact]
        public void SendMoneyLogShowsTotalCountLastTimeAndRemainder()
        {
            Order("T10-131", "10000000-0000-0000-0000-000000000131", 1, 11000, 0);
            // The summary row shows 20.00 as the total and 2 as the count of sends. The remainder
            // 9.00 is 20.00 less the 5 and 6 already sent, and the last send time is the later of
            // the two.
            site.Execute("insert into AccountLog (id, orderNo, brokerage, createTime) values (uuid(), 'T10-131', 100, now())");
            site.Execute("insert into SendMoneyLog (id, orderNo, amount, createTime) values (uuid(), 'T10-131', 5, '2019-03-03 09:00'), (uuid(), 'T10-131', 6, '2019-03-04 09:30')");
            var c = Admin("/admin/user/sendMoneyLogList.aspx");
            c.Post("txtKey", "T10-131", "btnSearch", "x");
            Assert.Matches("<td>T10-131</td><td>13910000001</td><td>20.00</td><td>2</td>\\s*<td>2019/3/4 9:30:00</td><td>9.00</td>", c.Html);
            c.Get("/admin/user/sendMoneyLogListdeDetails.aspx?orderno=T10-131");
            // The detail page lists sends newest first: 6.00 before 5.00.
            Assert.Matches("<td>6.00</td><td>2019/3/4 9:30:00</td></tr>\\s*<tr><td>5.00</td>", c.Html);
        }

        [Fact]
        public void OperationRecordListShowsTheLogOfTheWorkerLastOpened()
        {
            site.Execute("insert into UserWorker (id, name, tel, createTime) values ('30000000-0000-0000-0000-000000000141', '十测日志', '13710000141', now())");
            site.Execute("insert into ManagerLog (user_id, user_name, action_type, remark, content_key, add_time) values " +
                "(1, 'admin', 'Edit', '十测改工人', '30000000-0000-0000-0000-000000000141', now()), (1, 'admin', 'Edit', '十测别人', 'other', now())");
            // The record list stays empty of the seeded rows until a worker is opened. It then
            // shows only the log whose content_key is that worker's id, held per client session.
            var c = Admin("/admin/user/operationrecord_list.aspx");
            Assert.DoesNotContain("十测", c.Html);
            c.Get("/admin/user/worker_edit.aspx?id=30000000-0000-0000-0000-000000000141");
            c.Get("/admin/user/operationrecord_list.aspx");
            Assert.Contains("十测改工人", c.Html);
            Assert.DoesNotContain("十测别人", c.Html);
        }

        [Fact]
        public async System.Threading.Tasks.Task HbQrHandlerWatermarksAPictureWithoutLoginOrSaysParameterError()
        {
            // Places a picture at the local object-store path that the Picture row points to, plus
            // the default picture that the handler falls back on.
            string folder = Path.Combine(site.SiteDir, "oss", "renvenix", "upload");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "t10.png"), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR42mM4kWIERwzEcQBCchXhyRq85AAAAABJRU5ErkJggg=="));
            File.Copy(Path.Combine(site.SiteDir, "upload", "def.jpg"), Path.Combine(folder, "def.jpg"), true);
            site.Execute("insert into Picture (id, path, createTime) values ('70000000-0000-0000-0000-000000000141', '/upload/t10.png', now())");
            // A plain HttpClient sends no login cookie, showing that the handler needs none.
            using (var http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + SiteFixture.SitePort) })
            {
                // an address outside the object store is not fetched: the default picture is watermarked instead
                foreach (string picid in new[] { "70000000-0000-0000-0000-000000000141", "http://127.0.0.1:" + SiteFixture.SitePort + "/oss/renvenix/upload/t10.png", "http://127.0.0.1:1/t10.png" })
                {
                    // The picid is tried as a Picture id, as a URL into the object store, and as
                    // an outside address. Each answer is checked for the image/png header, and its
                    // body must begin with the JPEG start-of-image marker.
                    var r = await http.GetAsync("/admin/user/HbQrHandler.ashx?picid=" + Uri.EscapeDataString(picid));
                    Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType);
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, (await r.Content.ReadAsByteArrayAsync()).Take(2).ToArray());
                }
                // With no picid the handler returns a plain text error instead of an image.
                Assert.Equal("参数错误！", await http.GetStringAsync("/admin/user/HbQrHandler.ashx"));
            }
        }

        [Fact]
        public void RecruitmentListsEditAndOrders()
        {
            // Both job seekers have userType 2; only the first has a worker type id.
            site.Execute("insert into Usertbl (id, name, tel, userType, isLock, createTime, workerTypeId) values " +
                "(uuid(), '十测求职甲', '13010000152', 2, 0, now(), '5d1c3f0e-0a10-4c1e-9a01-000000000002'), (uuid(), '十测求职乙', '13010000153', 2, 0, now(), null)");
            var c = Admin("/admin/user/userlist.aspx");
            // The general user list shows its recruitment label but never job seekers.
            c.Post("txtKey", "130", "btnSearch", "x");
            Assert.Contains("平台招聘", c.Html);
            Assert.DoesNotContain("十测求职", c.Html);
            c.Get("/admin/user/userTblJober_list.aspx");
            // ddlWorkertype 2 keeps the job seeker with a worker type id and drops the one whose
            // type is null.
            c.Post("txtKey", "十测", "ddlWorkertype", "2", "btnSearch", "x");
            Assert.Contains("十测求职甲", c.Html);
            Assert.DoesNotContain("十测求职乙", c.Html);

            c.Get("/admin/user/usertbl_edit.aspx?id=80000000-0000-0000-0000-000000000001");
            // This page reuses the shipper form's fields: rbZhuxiao sets isLock, txtPwd the
            // company number, txtSpecialBusiness the company name and txtSpecialWorker the service
            // content.
            c.Post("rbZhuxiao", "1", "txtPwd", "C-151", "txtSpecialBusiness", "十测公司", "txtSpecialWorker", "搬家", "btnSubmit", "x");
            Assert.Equal("1|C-151|十测公司|搬家", Scalar("select concat(isLock, '|', companyNo, '|', companyName, '|', serviceContent) from Usertbl where tel='13000000000'"));

            c.Get("/admin/user/usertblAddOrder_edit.aspx");
            // Worker type 2 is stored under its type name, price 200 as 200.00, terminalType 8,
            // and status 1 from rbZhuxiao.
            c.Post("ddlWorkerType", "2", "txtTitle", "十测招工", "ddlZgType", "日结", "ddlYgType", "2", "txtRecruitTime", "8-17", "txtPrice", "200",
                "ddlUnit", "元/天", "txtEnd", "2030-01-31", "txtAddressTitle", "国贸", "txtAddressDetail", "一号", "rbZhuxiao", "1", "txtLables", "包饭", "txtSpecialWorker", "急", "btnSubmit", "x");
            Assert.Equal("保洁工|200.00|国贸|8|1", Scalar("select concat(workerTypeName, '|', salary, '|', addressTitle, '|', terminalType, '|', status) from EmployOrder where title='十测招工' and shipperTel='13000000000'"));
            // The order number is generated by the page, so it is read back from the table.
            string no = (string)Scalar("select orderNo from EmployOrder where title='十测招工'");
            site.Execute("insert into EmployApply (id, orderNo, workerName, workerTel, createTime) values (uuid(), @p0, '十测报名', '13710000151', now())", no);
            c.Get("/admin/user/usertblOrder_edit.aspx?orderNo=" + no);
            Assert.Contains("十测报名", c.Html);
            // rbZhuxiao 0 closes the posting, with the posted text stored as remark.
            c.Post("rbZhuxiao", "0", "txtSpecialWorker", "已招满", "btnSubmit", "x");
            Assert.Equal("0|已招满", Scalar("select concat(status, '|', remark) from EmployOrder where orderNo=@p0", no));
        }

        [Fact]
        public void TheListsNeedTheirNavigationRight()
        {
            // Role 10 holds only the View right on shipper_list.
            site.Execute("insert into Manager (role_id, role_type, user_name, password, salt, real_name, is_lock, add_time) values (10, 2, 'clerk10', sha2(concat('pass10', 's'), 256), 's', '十测职员', 0, now())");
            site.Execute("insert into ManagerRoleValue (role_id, nav_name, action_type) values (10, 'shipper_list', 'View')");
            var c = site.Client().Login("clerk10", "pass10", "十测职员");
            c.Get("/admin/user/shipper_list.aspx");
            Assert.Contains("ddlLock", c.Html);
            c.Get("/admin/user/userpartner.aspx");
            // userpartner refuses a role without its navigation right, while senddiscount still
            // renders its send button for the same clerk.
            Assert.Contains("您没有管理该页面的权限", c.Html);
            c.Get("/admin/user/senddiscount.aspx?id=10000000-0000-0000-0000-000000000001");
            Assert.Contains("btnTuresh", c.Html);
        }
    }
}
