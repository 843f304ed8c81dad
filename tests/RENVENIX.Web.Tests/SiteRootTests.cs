/*
 * Exercises the public pages and handlers at the site root with a plain HttpClient that never logs
 * in. The tests check bodies, content types and stored files. Upload builds multipart posts to
 * uploadImg.ashx, NewJpeg makes distinct but valid images, and JpegSize reads image dimensions so
 * the QR and thumbnail sizes can be checked. Uploaded files are compared both with the Picture
 * table's path and with the file under the site's oss folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// The public pages and handlers of the site root: article, error, QR image, pictures, app uploads, WebForm1.
    /// </summary>
    [Collection("site")]
    public class SiteRootTests
    {
        private readonly SiteFixture site;
        private readonly HttpClient http;

        public SiteRootTests(SiteFixture site)
        {
            this.site = site;
            http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + SiteFixture.SitePort) };
        }

        private string Get(string url)
        {
            return http.GetStringAsync(url).Result;
        }

        private byte[] Bytes(string url)
        {
            return http.GetByteArrayAsync(url).Result;
        }

        /// <summary>Status, content type and body of a GET.</summary>
        private (int status, string type, byte[] body) Fetch(string url)
        {
            var r = http.GetAsync(url).Result;
            // ContentType is null when the response carries no Content-Type header, and type is
            // then null.
            return ((int)r.StatusCode, r.Content.Headers.ContentType?.MediaType, r.Content.ReadAsByteArrayAsync().Result);
        }

        private static string Text(HttpResponseMessage r)
        {
            return r.Content.ReadAsStringAsync().Result;
        }

        private HttpResponseMessage Upload(string query, params (string name, string file, byte[] bytes)[] files)
        {
            var form = new MultipartFormDataContent();
            foreach (var f in files)
            {
                // A part without a file name is sent as an ordinary form field; this is how the
                // Base64ImageCode text reaches the handler.
                if (f.file == null)
                {
                    form.Add(new ByteArrayContent(f.bytes), f.name);
                    continue;
                }
                // File parts carry a file name and a generic octet-stream type. The upload test
                // shows the stored extension following that name: c.png holds JPEG bytes and is
                // stored as .png.
                var part = new ByteArrayContent(f.bytes);
                part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                form.Add(part, f.name, f.file);
            }
            return http.PostAsync("/uploadImg.ashx" + query, form).Result;
        }

        /// <summary>The shipped default picture with a unique tail: a valid JPEG that the upload's MD5 check has not seen.</summary>
        private byte[] NewJpeg()
        {
            // Appending 16 GUID bytes after the image changes its hash on every call and leaves
            // the JPEG data before the tail intact.
            return File.ReadAllBytes(Path.Combine(site.SiteDir, "upload", "def.jpg")).Concat(Guid.NewGuid().ToByteArray()).ToArray();
        }

        /// <summary>Width x height from a baseline JPEG's SOF0 segment.</summary>
        private static string JpegSize(byte[] b)
        {
            // Finds the first FF C0 marker after the 2-byte start marker. The SOF0 segment then
            // holds a 2-byte length, a precision byte, the height at +5 and the width at +7, both
            // big-endian.
            int i = Enumerable.Range(2, b.Length - 9).First(k => b[k] == 0xFF && b[k + 1] == 0xC0);
            // Example: bytes 00 28 at +7 and 00 1E at +5 give "40x30".
            return (b[i + 7] << 8 | b[i + 8]) + "x" + (b[i + 5] << 8 | b[i + 6]);
        }

        [Fact]
        public void ArticlePageShowsTheArticle()
        {
            string id = Guid.NewGuid().ToString();
            site.Execute("insert into Article (id, title, content, createTime) values (@p0, '搬家须知', '<p>请提前一天预约</p>', now())", id);
            string html = Get("/a.aspx?id=" + id);
            Assert.Matches(@"<title>\s*搬家须知\s*</title>", html);
            Assert.Contains("<h1>搬家须知</h1>", html);
            Assert.Contains("<p>请提前一天预约</p>", html);
            // An unknown id renders the not-found heading.
            Assert.Contains("<h1>文章不存在</h1>", Get("/a.aspx?id=" + Guid.NewGuid()));
        }

        [Fact]
        public void ErrorPageShowsItsMessage()
        {
            Assert.Equal("订单不存在", Get("/error.aspx?msg=" + Uri.EscapeDataString("订单不存在")));
        }

        [Fact]
        public void QrPageDrawsTheCodeAndThePayFrame()
        {
            var plain = Fetch("/qr.aspx?a=" + Uri.EscapeDataString("https://example.com/pay?o=1"));
            var framed = Fetch("/qr.aspx?compose=1&a=" + Uri.EscapeDataString("https://example.com/pay?o=1"));
            Assert.Equal("image/Gif", plain.type);
            Assert.Equal("image/png", framed.type);
            string code = JpegSize(plain.body), frame = JpegSize(framed.body);
            // The frame adds margin = side / 8 (integer division) on each side of the width and
            // three margins to the height. For example, a 200-pixel code gives margin 25 and a
            // 250x275 frame.
            int side = int.Parse(code.Split('x')[0]), margin = side / 8;
            Assert.Equal(side + "x" + side, code);
            Assert.Equal((side + 2 * margin) + "x" + (side + 3 * margin), frame);

            Assert.Equal("无效请求", Get("/qr.aspx"));
            // A missing a parameter and a 255-character one are refused with the same text.
            Assert.Equal("无效请求", Get("/qr.aspx?a=" + new string('x', 255)));
        }

        [Fact]
        public void AppUploadsGoToTheObjectStoreAsPictureRows()
        {
            byte[] jpeg = NewJpeg(), png = NewJpeg(), base64 = NewJpeg(), audio = Guid.NewGuid().ToByteArray();
            string one = Text(Upload("", ("file", "a.JPG", jpeg)));
            string again = Text(Upload("", ("other", "b.jpg", jpeg)));
            string multi = Text(Upload("?act=multi", ("f1", "c.png", png), ("f2", "d.jpg", jpeg)));
            string voice = Text(Upload("?act=audio&systype=driver&orderno=A100", ("v", "e.mp3", audio)));
            string coded = Text(Upload("", ("Base64ImageCode", null, System.Text.Encoding.ASCII.GetBytes("data:image/jpeg;base64," + Convert.ToBase64String(base64)))));

            // There are six ids, in reply order: one, again, the two multi parts, voice and coded.
            var ids = Regex.Matches(one + again + multi + voice + coded, "\"id\":\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(6, ids.Count);
            // The same bytes give the same id whatever the field or file name. again repeats one,
            // and multi's second part (d.jpg) repeats it too, which leaves four distinct ids:
            // jpeg, png, audio and base64.
            Assert.Equal(ids[0], ids[1]);
            Assert.Equal(ids[0], ids[3]);
            Assert.Equal(4, ids.Distinct().Count());
            // The png bytes are a JPEG but are stored with .png taken from their file name. The
            // audio lands under folders named by systype and orderno.
            foreach (var (id, bytes, path) in new[] { (ids[0], jpeg, @"^/upload/user/[0-9a-f-]{36}\.jpg$"), (ids[2], png, @"^/upload/user/[0-9a-f-]{36}\.png$"), (ids[4], audio, @"^/upload/user/driver/A100/[0-9a-f-]{36}\.mp3$"), (ids[5], base64, @"^/upload/user/[0-9a-f-]{36}\.jpg$") })
            {
                string stored = (string)site.Scalar("select path from Picture where id=@p0", id);
                Assert.Matches(path, stored);
                // The stored path is relative to oss/renvenix in the site directory, and the file
                // there must equal the uploaded bytes.
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(site.SiteDir, "oss", "renvenix" + stored)));
                // Replies give the object-store path followed by an Expires query.
                Assert.Contains("\"path\":\"/oss/renvenix" + stored + "?Expires=", one + multi + voice + coded);
            }
            // Fetching the returned path, query included, must give back the uploaded bytes.
            Assert.Equal(jpeg, Bytes(Regex.Match(one, "\"path\":\"([^\"]+)\"").Groups[1].Value));
        }

        [Fact]
        public void AppUploadsRefuseOtherKindsAndMissingFiles()
        {
            Assert.Equal("{\"msg\":\"上传失败上传格式不支持\",\"result\":{},\"success\":false}", Text(Upload("", ("file", "a.exe", NewJpeg()))));
            Assert.Equal("{\"msg\":\"上传失败请选择文件\",\"result\":{},\"success\":false}", Text(Upload("")));
            // The audio action refuses a non-audio extension with a result of "[]" as a string,
            // unlike the {} of the plain upload.
            Assert.Equal("{\"msg\":\"上传失败上传格式不支持\",\"result\":\"[]\",\"success\":false}", Text(Upload("?act=audio&systype=driver&orderno=A1", ("v", "e.jpg", NewJpeg()))));
            // Without orderno, the audio action answers with an empty body.
            Assert.Equal("", Text(Upload("?act=audio&systype=driver", ("v", "e.mp3", NewJpeg()))));
        }

        [Fact]
        public void PicturesAreServedByIdWithThumbnailsAndTheDefault()
        {
            byte[] jpeg = NewJpeg();
            string id = Regex.Match(Text(Upload("", ("file", "a.jpg", jpeg))), "\"id\":\"([^\"]+)\"").Groups[1].Value;
            var full = Fetch("/Image.ashx?id=" + id);
            Assert.Equal("image/jpeg", full.type);
            Assert.Equal(jpeg, full.body);
            // w and h ask for a resized copy, and the result is a baseline JPEG of exactly 40x30.
            Assert.Equal("40x30", JpegSize(Bytes("/Image.ashx?w=40&h=30&id=" + id)));

            byte[] def = File.ReadAllBytes(Path.Combine(site.SiteDir, "upload", "def.jpg"));
            // An unknown id and k=def.jpg both serve the shipped default picture. A k that climbs
            // out of the folder is answered with 404.
            Assert.Equal(def, Bytes("/Image.ashx?id=" + Guid.NewGuid()));
            Assert.Equal(def, Bytes("/Image.ashx?k=def.jpg"));
            Assert.Equal(404, Fetch("/Image.ashx?k=../web.config").status);
        }

        [Fact]
        public void WebForm1ShowsThePartnerScoreOfItsPhoneNumber()
        {
            // Two status-1 orders go to the ...000 phone and four to the ...009 phone. One more
            // status-0 order for ...000 must not count.
            foreach (var tel in new[] { "13800000000", "13800000000", "13800000009", "13800000009", "13800000009", "13800000009" })
            {
                site.Execute("insert into PartnerOrder (id, tel, status, createTime) values (uuid(), @p0, 1, now())", tel);
            }
            site.Execute("insert into PartnerOrder (id, tel, status, createTime) values (uuid(), '13800000000', 0, now())");
            // The expected score is rebuilt from the table: max is the largest per-phone count of
            // status-1 orders, and mine is this phone's count.
            int max = Convert.ToInt32(site.Scalar("select max(n) from (select count(*) as n from PartnerOrder where status=1 group by tel) t"));
            int mine = Convert.ToInt32(site.Scalar("select count(*) from PartnerOrder where status=1 and tel='13800000000'"));
            // The score uses float division, then a decimal product. With only these rows, max = 4
            // and mine = 2, so 5f / 4 = 1.25 and 1.25 * 2 = 2.50, and the page must begin with
            // "422.50".
            decimal score = mine >= max ? 5M : (decimal)(5f / max) * mine;
            // The three numbers come before the document with no separators.
            Assert.StartsWith(max + "" + mine + score + "<!DOCTYPE html>", Get("/WebForm1.aspx"));
        }
    }
}
