/*
 * Checks that admin pages are reached by following links and script URLs that the site itself
 * renders, rather than typed addresses. Each test seeds rows with site.Execute and loads a page.
 * It then pulls the next address out of the returned HTML with a regex (Href for anchors, or a
 * pattern on an inline script) and requests it. A link that is broken or points elsewhere
 * therefore shows up as a failed assertion. The client keeps the last page's HTML and URL, so Href
 * and Post always act on the page fetched most recently.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>Pages and handlers that the site's own pages now reach, and the menu rows that open pop-ups.</summary>
    [Collection("site")]
    public class JoinedPageTests
    {
        /// <summary>
        /// Shared collection fixture, used to seed and query the database directly.
        /// </summary>
        private readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test gets its own
        /// newly logged-in client.
        /// </summary>
        private readonly AdminClient client;

        public JoinedPageTests(SiteFixture site)
        {
            this.site = site;
            client = site.Client().Login();
        }

        /// <summary>The href of the link showing the text (first match) on the current page.</summary>
        private string Href(string text)
        {
            // Matches only an anchor whose href is its first attribute and whose inner text is
            // exactly the given text. Regex.Escape makes characters such as '?' or '.' match
            // literally, and HtmlDecode turns &amp; back into &, so query strings survive. On no
            // match, group 1 is the empty string, so a missing link raises no exception here.
            return HttpUtility.HtmlDecode(Regex.Match(client.Html, "<a href=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</a>").Groups[1].Value);
        }

        [Fact]
        public void WeChatMessagesAreListedFromTheirMenuRow()
        {
            site.Execute("insert into WxMessage (FromUserName, Message, Reply, CreateDate, CreateTime) values ('openid-25', '二五消息', '已回', '2098-01-01', '2098-01-01 10:00:00')");
            client.Get("/admin/index.aspx");
            // Menu hrefs are relative, so they are joined to /admin/.
            client.Get("/admin/" + Href("微信消息"));
            Assert.Contains("/admin/qusay/qusay.js", client.Html);
            // The list page loads its rows by script: this takes the URL prefix passed to ajaxGet
            // before "+ page", and the next request appends page number 1.
            string list = Regex.Match(client.Html, "ajaxGet\\(\"([^\"]+)\" \\+ page").Groups[1].Value;
            string rows = client.Get(list + "1");
            Assert.Equal(new[] { "二五消息", "已回" }, new[] { Ajax.Field(rows, "Message"), Ajax.Field(rows, "Reply") });
        }

        [Fact]
        public void TheMenuShowsTheReviewCountBesideTheOrderList()
        {
            // The seeded order meets every part of the count's filter (reviewStatus 0,
            // cancelStatus 0, a status in the list), so it adds to the count.
            site.Execute("insert into [Order] (id, orderNo, status, cancelStatus, reviewStatus, createTime, bookTime) values (uuid(), 'T25-RV', 30700, 0, 0, now(), now())");
            client.Get("/admin/index.aspx");
            // Exact markup: the count span must sit right after the order-list link, and it starts
            // empty.
            Assert.Contains("<a href=\"trip/order_list.aspx\" target=\"main\">订单列表</a> <span id=\"reviewOrderCount\"></span>", client.Html);
            // Takes the first fetch(" URL in the menu page and requests it relative to /admin/.
            string count = client.Get("/admin/" + Regex.Match(client.Html, "fetch\\(\"([^\"]+)\"").Groups[1].Value);
            // The expected number is computed from the database with the same filter, so orders
            // that other tests left behind do not break the comparison.
            Assert.Equal(site.Scalar("select count(*) from [Order] where reviewStatus=0 and status in (11000,11100,20700,20800,30700,30800) and cancelStatus=0").ToString(), Ajax.Field(count, "data"));
        }

        [Fact]
        public void EditPagePictureBoxesUploadThroughTheSharedScript()
        {
            // Each entry is a page path (possibly with a query string) followed by the ids of its
            // picture boxes, separated by spaces.
            var boxes = new[] { "other/ad_edit.aspx txtPictureId", "other/openscreenad_edit.aspx?action=add txtPictureId", "settings/car_edit.aspx txtPictureId",
                "settings/package_edit.aspx txtPictureId txtPictureId2 txtPictureId3", "other/carType_edit.aspx txtPictureId txtPictureId2", "other/WorkerType_edit.aspx txtPictureId",
                "other/carTypearea_edit.aspx txtPictureId", "other/discountgroup_edit.aspx txtPictureId", "other/driverschoolsetting_edit.aspx txtPictureId",
                "other/official/OfficialEventsSetting_edit.aspx txtPictureId", "settings/discount_edit.aspx txtPictureId", "settings/discountWelfare_edit.aspx txtPictureId" };
            foreach (string[] page in boxes.Select(b => b.Split(' ')))
            {
                client.Get("/admin/" + page[0]);
                Assert.Contains("<script src=\"/admin/js/uploadimg.js\"></script>", client.Html);
                // Each box must be a 300px text input, directly followed by a file input whose
                // onchange passes that box's id to upimg.
                Assert.All(page.Skip(1), box => Assert.Contains("id=\"" + box + "\" style=\"width:300px;\" /> <input type=\"file\" onchange=\"upimg(this, '" + box + "')\" />", client.Html));
            }
            // The field name and the upload URL are read from the shared script itself, so the
            // upload is posted just as the script would post it.
            string script = client.Get("/admin/js/uploadimg.js");
            var form = new MultipartFormDataContent();
            // The bytes include a new Guid, so every run uploads distinct content.
            form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("png 25 " + Guid.NewGuid())), Regex.Match(script, "append\\(\"(\\w+)\"").Groups[1].Value, "car.png");
            string id = Ajax.Field(client.PostTo(Regex.Match(script, "fetch\\(\"([^\"]+)\"").Groups[1].Value, form), "id");
            client.Get("/admin/settings/car_edit.aspx");
            // The car name is unique to this test and is used next to find the saved row's id.
            client.Post("txtName", "二五吊车", "txtTel", "13800000025", "txtPictureId", id, "btnSubmit", "x");
            client.Get("/admin/settings/car_edit.aspx?id=" + site.Scalar("select id from Car where name='二五吊车'"));
            Assert.Contains("<img src='/oss/renvenix/upload/sys/", client.Html);
            // Reopening the saved car shows an image under the upload folder and keeps the
            // uploaded id in the box.
            Assert.Equal(id, client.Value("txtPictureId"));
        }

        [Fact]
        public void ShipperOrdersLinkTheirPushAgain()
        {
            // Fixed ids tie this shipper to the order's shipperId and yhId.
            site.Execute("insert into UserShipper (id, name, tel, pwd, salt, sex, city, isLock, terminalType, createTime) values ('25000000-0000-0000-0000-000000000001', '二五货主', '13925000001', 'p', 's', 1, '二五市', 0, 2, now())");
            site.Execute("insert into [Order] (id, orderNo, OrderTypes, status, cancelStatus, areaName, shipperId, yhId, yhTel, TerminalType, createTime, StartAddressesLat, StartAddressesLng, totalAmount) " +
                "values (uuid(), 'T25-P1', 1, 10000, 0, '二五市', '25000000-0000-0000-0000-000000000001', '25000000-0000-0000-0000-000000000001', '13925000001', 2, now(), 39.9, 116.4, 88)");
            // The driver's mobileId is the value the push log must record; its DriverPoint lies
            // about 0.01 degrees from the order's start point.
            site.Execute("insert into UserBusiness (id, name, tel, mobileId, createTime) values ('25000000-0000-0000-0000-000000000002', '二五司机', '13825000001', 'reg-25', now())");
            site.Execute("insert into DriverPoint (id, userId, lng, lat) values (uuid(), '25000000-0000-0000-0000-000000000002', 116.41, 39.91)");
            client.Get("/admin/user/shipper_edit.aspx?id=25000000-0000-0000-0000-000000000001");
            client.Get("/admin/user/" + Href("重新推送"));
            client.Post("btnTuresh", "x");
            // group_concat over this order's log rows must be exactly 'reg-25': one push row, to
            // this driver; a second row would give "reg-25,reg-25".
            Assert.Equal("reg-25", site.Scalar("select group_concat(mobileId) from PushOrderRecordLog where orderNo='T25-P1'"));
        }

        [Fact]
        public void RecruitmentOrdersAreReachedFromTheirLists()
        {
            client.Get("/admin/user/userlist.aspx");
            client.Get("/admin/user/" + Href("发布招聘"));
            // Asserting the URL proves that the link lands on the add page itself.
            Assert.Equal("/admin/user/usertblAddOrder_edit.aspx", client.Url);
            Assert.Contains("txtTitle", client.Html);
            site.Execute("insert into EmployOrder (id, orderNo, title, city, shipperTel, status, createTime, endTime) values (uuid(), 'T25-EO', '二五招工', '二五市', '13925000002', 1, now(), now() + interval 1 day)");
            client.Get("/admin/other/userRecruit_list.aspx");
            // Searching by the seeded phone number puts this order's row on the shown page.
            client.Post("txtKey", "13925000002", "btnSearch", "x");
            client.Get("/admin/other/" + Href("T25-EO"));
            Assert.Contains("二五招工", client.Html);
        }

        [Fact]
        public void PopUpsNeedingAValueAreOutOfTheMenu()
        {
            client.Get("/admin/index.aspx");
            // Pop-ups that need a value passed to them must not be linked from the menu, while
            // DyOrder stays linked.
            Assert.DoesNotContain("user/workerMsg.aspx", client.Html);
            Assert.DoesNotContain("qusay/OrderTransaction.aspx", client.Html);
            Assert.Contains("qusay/DyOrder.aspx", client.Html);
        }
    }
}
