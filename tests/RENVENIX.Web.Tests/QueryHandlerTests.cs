/*
 * Tests the admin ajax handlers and query pages over HTTP, using a client logged in as the
 * administrator. Each test seeds rows directly through the shared site fixture, calls a handler,
 * and reads the answer back with Ajax.Field from the JSON or with site.Scalar from the database.
 * Seeded rows carry their own mobile or order numbers, and every search filters on them, so rows
 * that other tests in the "site" collection leave behind do not change the counts. Anonymous
 * callers are clients from site.Client() that never call Login.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The qusay query pages and the ajax handlers they and other pages call.
    /// </summary>
    [Collection("site")]
    public class QueryHandlerTests
    {
        private readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance of the class for each test method, so every test gets its
        /// own freshly logged-in client.
        /// </summary>
        private readonly AdminClient client;

        public QueryHandlerTests(SiteFixture site)
        {
            this.site = site;
            client = site.Client().Login();
        }

        /// <summary>
        /// Builds a multipart post and returns the response body from PostTo. When fileName is
        /// null, bytes is ignored and the form carries only a text field named "other". The handler
        /// then sees a multipart request with no file, which is how the tests reach the "choose a
        /// file" messages.
        /// </summary>
        private string Upload(AdminClient c, string path, string field, string fileName, byte[] bytes)
        {
            var form = new MultipartFormDataContent();
            if (fileName != null)
            {
                form.Add(new ByteArrayContent(bytes), field, fileName);
            }
            else
            {
                form.Add(new StringContent("x"), "other");
            }
            return c.PostTo(path, form);
        }

        /// <summary>
        /// An anonymous call to a list handler is answered with a script that sends the parent
        /// frame to the login page, not with an HTTP error status. The upload handler instead
        /// answers with a JSON msg.
        /// </summary>
        [Fact]
        public void HandlersAskForLogin()
        {
            var anonymous = site.Client();
            Assert.Contains("parent.location.href='/admin/login.aspx'", anonymous.Get("/admin/ajax/BigMoveLog.ashx?action=list&page=1&limit=10"));
            Assert.Contains("parent.location.href='/admin/login.aspx'", anonymous.Get("/admin/AreaMonitor/AreaMonitor.ashx?action=list"));
            Assert.Equal("非法操作", Ajax.Field(Upload(anonymous, "/admin/ajax/uploadImg.ashx", "fileData", "a.png", new byte[] { 1 }), "msg"));
            Assert.Contains("parent.location.href='/admin/login.aspx'", anonymous.Get("/admin/ajax/pushhtml.ashx?action=bigmovelog&mobile=10000000000"));
        }

        [Fact]
        public void BigMoveRequestsAreSearchedAndHandled()
        {
            // Only the first mobile also exists in UserWorker, so its list row reports IsWorker
            // true and IsBusiness false.
            site.Execute("insert into BigMoveLog (Mobile, Name, City, Company, Content, IsHandle, CreateTime) values ('15500000001', '张三', '上海', '甲公司', '整栋搬迁', 0, now()), ('15500000002', '李四', '北京', '乙公司', '工厂', 0, now())");
            site.Execute("insert into UserWorker (id, tel, name) values (uuid(), '15500000001', '工人')");
            client.Get("/admin/qusay/BigMoveLog.aspx");
            Assert.Contains("/admin/ajax/BigMoveLog.ashx", client.Html);

            // handleStatus=false limits the list to unhandled rows, and the keyword search on the
            // mobile keeps dataCount at exactly 1.
            string open = client.Get("/admin/ajax/BigMoveLog.ashx?action=list&page=1&limit=10&searchKwd=15500000001&handleStatus=false");
            Assert.Equal(new[] { "1", "true", "false" }, new[] { Ajax.Field(open, "dataCount"), Ajax.Field(open, "IsWorker"), Ajax.Field(open, "IsBusiness") });
            // Handling takes the row out of the unhandled list, so the next query counts 0.
            // pushhtml then serves the stored result text under HandlerResult.
            client.PostForm("/admin/ajax/BigMoveLog.ashx?action=handle", "id", Ajax.Field(open, "Id"), "result", "已上门");
            Assert.Equal("0", Ajax.Field(client.Get("/admin/ajax/BigMoveLog.ashx?action=list&page=1&limit=10&searchKwd=15500000001&handleStatus=false"), "dataCount"));
            Assert.Equal("已上门", Ajax.Field(client.Get("/admin/ajax/pushhtml.ashx?action=bigmovelog&mobile=15500000001"), "HandlerResult"));
            Assert.Equal(true, site.Scalar("select IsHandle from BigMoveLog where Mobile='15500000001'"));
        }

        [Fact]
        public void BusinessCooperationIsFilteredByTypeAndHandled()
        {
            // Both requests share one mobile but differ in Type. The second is also the newer, and
            // selType must pick out that row alone.
            site.Execute("insert into BusinessCooperation (Mobile, Name, City, Type, Content, IsHandler, CreateTime) values ('15600000001', '赵一', '上海', '车队', '合作', 0, now() - interval 1 hour), ('15600000001', '赵一', '上海', '广告', '投放', 0, now())");
            string ads = client.Get("/admin/ajax/BusinessCooperation.ashx?action=list&page=1&limit=10&searchKwd=15600000001&selType=" + Uri.EscapeDataString("广告"));
            Assert.Equal(new[] { "1", "投放" }, new[] { Ajax.Field(ads, "dataCount"), Ajax.Field(ads, "Content") });
            client.PostForm("/admin/ajax/BusinessCooperation.ashx?action=handle", "id", Ajax.Field(ads, "Id"), "result", "已回访");
            // After the handle post, handleStatus=true returns exactly that row, now carrying the
            // posted result.
            string handled = client.Get("/admin/ajax/BusinessCooperation.ashx?action=list&page=1&limit=10&searchKwd=15600000001&handleStatus=true");
            Assert.Equal(new[] { "1", "已回访" }, new[] { Ajax.Field(handled, "dataCount"), Ajax.Field(handled, "HandlerResult") });
            Assert.Equal("已回访", Ajax.Field(client.Get("/admin/ajax/pushhtml.ashx?action=businesscooperation&mobile=15600000001"), "HandlerResult"));
        }

        [Fact]
        public void UserDialogsAreListedAndHandled()
        {
            // The 投诉 dialog is the newer one. With limit=1 it comes back first while dataCount
            // still reports 2, which shows that paging counts every match and sorts newest first.
            site.Execute("insert into UserDialog (UserMobile, Title, Content, IsHandle, CreateTime) values ('15700000001', '投诉', '迟到', 0, now()), ('15700000001', '咨询', '价格', 0, now() - interval 1 hour)");
            string first = client.Get("/admin/ajax/UserDialog.ashx?action=list&page=1&limit=1&searchKwd=15700000001");
            Assert.Equal(new[] { "2", "投诉" }, new[] { Ajax.Field(first, "dataCount"), Ajax.Field(first, "Title") });
            client.PostForm("/admin/ajax/UserDialog.ashx?action=handle", "id", Ajax.Field(first, "Id"), "result", "已道歉");
            Assert.Equal("已道歉", site.Scalar("select HandleResult from UserDialog where Title='投诉' and UserMobile='15700000001'"));
            // Handling one dialog leaves one of the two unhandled.
            Assert.Equal("1", Ajax.Field(client.Get("/admin/ajax/UserDialog.ashx?action=list&page=1&limit=10&searchKwd=15700000001&handleStatus=false"), "dataCount"));
        }

        [Fact]
        public void ViolationsAreFilteredByOrderCancelAndCleared()
        {
            // The two violations belong to orders with cancelStatus 1 and 0. orderCancelStatus=1
            // filters violations by the cancel status of their order, so only OV1 is returned.
            site.Execute("insert into [Order] (id, orderNo, status, cancelStatus, createTime, bookTime) values (uuid(), 'OV1', 10000, 1, now(), now()), (uuid(), 'OV2', 30700, 0, now(), now())");
            site.Execute("insert into OrderViolationLog (OrderNo, Mobile, Content, IsHandle, CreateTime) values ('OV1', '15800000001', '私下联系', 0, now()), ('OV2', '15800000001', '绕开平台', 0, now())");
            string cancelled = client.Get("/admin/ajax/OrderViolationLog.ashx?action=list&searchKwd=15800000001&orderCancelStatus=1");
            Assert.Equal(new[] { "1", "OV1" }, new[] { Ajax.Field(cancelled, "dataCount"), Ajax.Field(cancelled, "OrderNo") });
            // The change action marks the violation handled with a fixed result text. An id that
            // matches no row (999999) gets the failure message instead.
            Assert.Equal("操作成功", Ajax.Field(client.PostForm("/admin/ajax/OrderViolationLog.ashx?action=change", "vid", Ajax.Field(cancelled, "Id")), "msg"));
            Assert.Equal("人工消除记录", site.Scalar("select HandleResult from OrderViolationLog where OrderNo='OV1' and IsHandle=1"));
            Assert.Equal("操作失败", Ajax.Field(client.PostForm("/admin/ajax/OrderViolationLog.ashx?action=change", "vid", "999999"), "msg"));
        }

        [Fact]
        public void DouyinOrdersShowTheirTransactionsAndRefund()
        {
            // DYT1 and APPT1 share a mobile and differ only in TerminalType and amount, yet the
            // search below counts 1. TerminalType 8 therefore decides which orders this handler
            // lists. DYT2 is unpaid and cancelled and has no transaction row.
            site.Execute(@"insert into [Order] (id, orderNo, yhTel, shipperTel, OrderTypes, MoveHomeType, isPay, status, cancelStatus, TerminalType, totalAmount, createTime, bookTime) values
                (uuid(), 'DYT1', '15900000001', '15900000001', 1, 0, 1, 30700, 0, 8, 120.50, now(), now()), (uuid(), 'DYT2', '15900000002', '15900000002', 2, 0, 0, 10000, 1, 8, 80, now(), now()),
                (uuid(), 'APPT1', '15900000001', '15900000001', 1, 0, 1, 30700, 0, 1, 60, now(), now())");
            site.Execute("insert into OrderTransactionLog (id, orderNo, transactionNo, outno, status, payAmount, flag, isRefund, insertTime) values ('d1d1d1d1-0000-0000-0000-000000000001', 'DYT1', 'T1', 'OUT1', 1, 120.50, 'dy', 0, now())");
            string one = client.Get("/admin/ajax/DyOrder.ashx?action=list&page=1&limit=10&searchKwd=15900000001");
            // DYT1 is paid and has an unrefunded transaction, so CanRefund is true. Its OrderTypes
            // 1 and status 30700 are shown as the labels listed here.
            Assert.Equal(new[] { "1", "DYT1", "true", "计时模式", "支付完成" }, new[] { "dataCount", "orderNo", "CanRefund", "amountType", "status" }.Select(f => Ajax.Field(one, f)));
            Assert.Equal("false", Ajax.Field(client.Get("/admin/ajax/DyOrder.ashx?action=list&page=1&limit=10&searchKwd=DYT2"), "CanRefund"));
            Assert.Equal("T1", Ajax.Field(client.Get("/admin/ajax/DyOrder.ashx?action=alist&orderno=DYT1"), "transactionNo"));

            // The refund marks the transaction isRefund and stamps refundTime, and from then on
            // the order reports CanRefund false.
            client.PostForm("/admin/ajax/DyOrder.ashx?action=refund", "transactionId", "d1d1d1d1-0000-0000-0000-000000000001");
            Assert.Equal(true, site.Scalar("select isRefund from OrderTransactionLog where id='d1d1d1d1-0000-0000-0000-000000000001' and refundTime is not null"));
            Assert.Equal("false", Ajax.Field(client.Get("/admin/ajax/DyOrder.ashx?action=list&page=1&limit=10&searchKwd=DYT1"), "CanRefund"));
        }

        [Fact]
        public void WorkClothesAreAddedEditedWithTheirImagesKeptAndDeleted()
        {
            // The page is checked for the handler URL it calls.
            client.Get("/admin/qusay/workerclothes.aspx");
            Assert.Contains("/admin/ajax/gf.ashx", client.Html);
            // The shared fields are posted by both add and edit, so each edit sends a complete
            // record apart from its images.
            string[] fields = { "OriginalPrice", "99", "DiscountPrice", "79.5", "SkuList", "M", "OneUserMaxBuyCount", "2", "Sort", "1", "IsEnable", "true" };
            client.PostForm("/admin/ajax/gf.ashx?action=add", new[] { "Name", "测试工服", "CoverImage", "/c.png", "InfoImageList", "/i1.png,/i2.png" }.Concat(fields).ToArray());
            // The id is read from the table because the test does not parse the add response.
            string id = site.Scalar("select Id from WorkClothes where Name='测试工服'").ToString();
            Assert.Contains("\"Name\":\"测试工服\"", client.Get("/admin/ajax/gf.ashx?action=list"));

            // This edit sends no CoverImage or InfoImageList, yet info still returns the cover and
            // the first info image, so edit keeps images it is not sent.
            client.PostForm("/admin/ajax/gf.ashx?action=edit", new[] { "id", id, "Name", "测试工服2" }.Concat(fields).ToArray());
            string info = client.Get("/admin/ajax/gf.ashx?action=info&id=" + id);
            Assert.Equal(new[] { "测试工服2", "/c.png", "/i1.png" }, new[] { "Name", "CoverImage", "InfoImageList" }.Select(f => Ajax.Field(info, f)));

            // Delete answers code 0. Editing the deleted id afterwards answers code 500 instead of
            // creating a row.
            Assert.StartsWith("{\"code\":0,", client.PostForm("/admin/ajax/gf.ashx?action=del", "id", id));
            Assert.DoesNotContain("测试工服2", client.Get("/admin/ajax/gf.ashx?action=list"));
            Assert.StartsWith("{\"code\":500,", client.PostForm("/admin/ajax/gf.ashx?action=edit", new[] { "id", id, "Name", "x" }.Concat(fields).ToArray()));
        }

        [Fact]
        public void WorkClothesOrdersAreFilteredAndReviewed()
        {
            // WC3 is unpaid, while WC1 and WC2 are paid and unreviewed, with WC2 one day older.
            site.Execute(@"insert into WorkClothesOrder (OrderNo, Mobile, ClothesName, Count, Amount, PayStatus, CheckStatus, CreateTime) values
                ('WC1', '15100000001', '工服', 1, 79.5, 1, 0, now()), ('WC2', '15100000001', '工服', 2, 159, 1, 0, now() - interval 1 day), ('WC3', '15100000001', '工服', 1, 79.5, 0, 0, now())");
            // The orderNo parameter is given the mobile and still matches. dataCount 2 leaves out
            // the unpaid WC3, and sort=1 puts the older WC2 first.
            string oldest = client.Get("/admin/ajax/workerclothes1.ashx?action=list&orderNo=15100000001&clothesCheckStatus=0&sort=1");
            Assert.Equal(new[] { "2", "WC2" }, new[] { Ajax.Field(oldest, "dataCount"), Ajax.Field(oldest, "OrderNo") });

            client.PostForm("/admin/ajax/workerclothes1.ashx?action=change", "orderNo", "WC1", "reviewStatus", "1");
            // A review posted through wxmsg.ashx also writes CheckStatus on WorkClothesOrder, as
            // the check on WC2 below shows.
            client.PostForm("/admin/ajax/wxmsg.ashx?action=change", "orderNo", "WC2", "reviewStatus", "2");
            // The date filter on today together with clothesCheckStatus=1 returns the order
            // approved through workerclothes1.
            Assert.Equal("WC1", Ajax.Field(client.Get("/admin/ajax/workerclothes1.ashx?action=list&orderNo=15100000001&clothesCheckStatus=1&date=" + DateTime.Today.ToString("yyyy-MM-dd")), "OrderNo"));
            Assert.Equal(2, site.Scalar("select CheckStatus from WorkClothesOrder where OrderNo='WC2'"));
        }

        [Fact]
        public void WeChatMessagesAndTheReviewBadge()
        {
            // Both rows are dated far ahead, so they sort before any other message: page 1 with
            // limit 1 gives the newest and page 2 the next.
            site.Execute("insert into WxMessage (FromUserName, Message, Reply, CreateDate, CreateTime) values ('openid-a', '最新消息', '收到', '2099-01-02', '2099-01-02 10:00:00'), ('openid-b', '较早消息', '', '2099-01-01', '2099-01-01 10:00:00')");
            string newest = client.Get("/admin/ajax/wxmsg.ashx?action=list&page=1&limit=1");
            Assert.Equal(new[] { "最新消息", "2099-01-02 10:00:00" }, new[] { Ajax.Field(newest, "Message"), Ajax.Field(newest, "CreateTime") });
            Assert.Equal("较早消息", Ajax.Field(client.Get("/admin/ajax/wxmsg.ashx?action=list&page=2&limit=1"), "Message"));

            // The badge is compared as a difference because other tests also insert orders. Of the
            // two new orders waiting for review only RV1 is counted, since RV2 is cancelled, so
            // the badge rises by 1.
            int before = int.Parse(Ajax.Field(client.Get("/admin/ajax/wgOrder.ashx?action=getrevieworder"), "data"));
            site.Execute("insert into [Order] (id, orderNo, status, cancelStatus, reviewStatus, createTime, bookTime) values (uuid(), 'RV1', 30700, 0, 0, now(), now()), (uuid(), 'RV2', 30700, 1, 0, now(), now())");
            Assert.Equal(before + 1, int.Parse(Ajax.Field(client.Get("/admin/ajax/wgOrder.ashx?action=getrevieworder"), "data")));
        }

        [Fact]
        public void UploadsAreStoredAndTheirUrlsOpenTheFiles()
        {
            // A Guid makes the content unique to this run, so the duplicate check cannot match an
            // upload left by an earlier test.
            byte[] image = Encoding.UTF8.GetBytes("png " + Guid.NewGuid());
            string first = Upload(client, "/admin/ajax/uploadImg.ashx", "fileData", "a.png", image);
            string again = Upload(client, "/admin/ajax/uploadImg.ashx", "fileData", "b.png", image);
            // The same bytes under another file name return the same id and leave a single Picture
            // row, so stored pictures are matched by content, not by name.
            Assert.Equal(Ajax.Field(first, "id"), Ajax.Field(again, "id"));
            Assert.Equal(1L, Convert.ToInt64(site.Scalar("select count(*) from Picture where id=@p0", Ajax.Field(first, "id"))));
            Assert.Equal(Encoding.UTF8.GetString(image), client.Get(Ajax.Field(first, "path")));
            // The extension decides acceptance: the same bytes named .txt are refused.
            Assert.Equal("上传格式不支持", Ajax.Field(Upload(client, "/admin/ajax/uploadImg.ashx", "fileData", "a.txt", image), "msg"));

            string pdf = Upload(client, "/admin/ajax/uploadImgandpdf.ashx", "fileData", "car.pdf", Encoding.UTF8.GetBytes("%PDF car"));
            Assert.StartsWith("/upload/carResources/", site.Scalar("select path from C_CarResources where id=@p0", Ajax.Field(pdf, "id")).ToString());
            Assert.Equal("%PDF car", client.Get(Ajax.Field(pdf, "path")));
            Assert.Equal("请选择图片", Ajax.Field(Upload(client, "/admin/ajax/uploadImgandpdf.ashx", "fileData", null, null), "msg"));

            // file.ashx accepts an anonymous client and answers code 200 with the stored paths in
            // a data array.
            string qusay = Upload(site.Client(), "/admin/qusay/file.ashx", "file", "qr.png", image);
            Assert.Equal("200", Ajax.Field(qusay, "code"));
            // The regex takes the first string of the data array, and fetching that path returns
            // the uploaded bytes.
            Assert.Equal(Encoding.UTF8.GetString(image), client.Get(Regex.Match(qusay, "\"data\":\\[\"([^\"]+)\"").Groups[1].Value));
            Assert.Equal("请选择文件", Ajax.Field(Upload(site.Client(), "/admin/qusay/file.ashx", "file", null, null), "msg"));
        }
    }
}
