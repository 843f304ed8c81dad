/*
 * Serves a picture named by the "picid" request parameter as an image with a text watermark.
 * ProcessRequest resolves the parameter to an address through GetPictureUrl and downloads the
 * picture over HTTP. It then passes the picture to ImgThumbnail.DrawWater and writes the result to
 * the response as JPEG bytes, with caching turned off. The Bitmap, Base64 and byte-array
 * conversion helpers are not called by ProcessRequest.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using ThoughtWorks.QRCode.Codec;
using RENVENIX.Content.Service;
using RENVENIX.Common.Aliyun.OSS;
using static RENVENIX.Content.Service.AppService;
using System.Drawing.Imaging;
using System.Drawing;

namespace RENVENIX.Web.admin.user
{
    /// <summary>
    /// HbQrHandler 的摘要说明
    /// </summary>
    public class HbQrHandler : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            // Params looks in the query string, form, cookies and server variables together. A
            // missing key becomes "", so the check below rejects it.
            string picId = context.Request.Params["picid"] ?? "";

            if (string.IsNullOrEmpty(picId))
            {
                context.Response.ContentType = "text/plain";
                context.Response.Write("参数错误！");
                return;
            }
            System.Net.HttpWebRequest request = null;//创建一个请求，并设置请求的各种属性
            System.Net.HttpWebResponse response = null;//返回的响应
            var qrUrl = GetPictureUrl(picId);
            // The stand-in object store gives addresses on this site (Mono reads "/oss/..." as file:///oss/...): ask this site for them.
            if (!RENVENIX.Common.UrlHelper.IsURL(qrUrl)) qrUrl = context.Request.Url.GetLeftPart(UriPartial.Authority) + Uri.UnescapeDataString(qrUrl.StartsWith("file://") ? qrUrl.Substring(7) : qrUrl);

            if (qrUrl.Contains("https://"))
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.CreateDefault(new Uri(qrUrl));
            }
            else
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(qrUrl);
            }
            try
            {
                // On an HTTP error status the error response from the WebException is used
                // instead, so that response's body is what gets watermarked.
                response = (System.Net.HttpWebResponse)request.GetResponse();
            }
            catch (System.Net.WebException ex)
            {
                //有问题的HTTP响应会触发WebException ，HTTP状态码由调用 WebException.Response.StatusCode 属性进行检索。其他网络错误验证某些使用 WebException.Status 的属性，它们包含枚举 WebExceptionStatus 中的值。
                response = (System.Net.HttpWebResponse)ex.Response;
            }
            Stream stream = response.GetResponseStream();

            WxPayAPI.MiniProgramPay pay = new WxPayAPI.MiniProgramPay(null);
            RENVENIX.Common.ImgThumbnail img = new RENVENIX.Common.ImgThumbnail();
            // The text is drawn while the response stream is still open, which is why the response
            // is closed only after this call.
            var res = img.DrawWater(stream, "示例平台");
            response.Close();

            using (MemoryStream ms = new MemoryStream())
            {
                // ClearContent drops anything already buffered, so only these JPEG bytes reach the
                // client.
                res.Save(ms, ImageFormat.Jpeg);
                // With no-store set, each request downloads and watermarks the picture again.
                context.Response.Cache.SetNoStore();
                context.Response.ClearContent();
                context.Response.ContentType = "image/png";
                context.Response.BinaryWrite(ms.ToArray());
            }

            // The image is disposed only after its bytes have been copied out.
            res.Dispose();
            
        }

        /// <summary>
        /// 获取完整的图片Url路径
        /// </summary>
        /// <returns></returns>
        public string GetPictureUrl(Object id)
        {
            // The default path is used when the id is empty, is not a Guid, or matches no stored
            // picture.
            string url = "/upload/def.jpg";
            var picId = id?.ToString();
            if (!string.IsNullOrWhiteSpace(picId))
            {
                // only a file of the object store is fetched by its address; another address gets the default picture
                if (RENVENIX.Common.UrlHelper.IsURL(id.ToString()) && new Uri(picId).AbsoluteUri.StartsWith(new Uri(HttpContext.Current.Request.Url, System.Configuration.ConfigurationManager.AppSettings["OssPublicUrl"] + "/").AbsoluteUri))
                {
                    return id.ToString();
                }
                Guid gid = Guid.Empty;
                if (Guid.TryParse(id.ToString(), out gid))
                {
                    // gid.ToString() normalizes the id to lowercase hyphenated form, so braced or
                    // uppercase input finds the same record.
                    var model = AppService.PictureService.GetPicture(gid.ToString());
                    if (model != null)
                        url = model.path;
                }
            }
            // Every path, the default included, goes through GetTempUrl.
            return new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(url);
        }

        public string BitmapToBase64(Bitmap bitmap)
        {
            string result = null;
            MemoryStream ms = new MemoryStream();

            try
            {
                bitmap.Save(ms, ImageFormat.Jpeg);
                // GetBuffer returns the stream's whole internal array, not a copy trimmed to the
                // written length.
                result = "data:image/jpg;base64," + Convert.ToBase64String(ms.GetBuffer());
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
            }

            return result;
        }

        /// <summary>
        /// For "data:image/jpg;base64,AAAA&amp;x=1" the text after the first comma is kept, then
        /// the text before the first '&amp;', leaving "AAAA". Invalid Base64 makes FromBase64String
        /// throw.
        /// </summary>
        public Bitmap Base64ToImage(string base64Img)
        {
            if (base64Img.IndexOf(";base64,") > 0)
            {
                base64Img = base64Img.Split(',')[1];
            }
            if (base64Img.Contains("&"))
            {
                base64Img = base64Img.Split('&')[0];
            }
            Bitmap bmp = null;

            byte[] bytes = Convert.FromBase64String(base64Img);


            // The stream is left open, because a GDI+ Bitmap read from a stream needs that stream
            // for the bitmap's lifetime.
            MemoryStream ms = new MemoryStream(bytes);
            try
            {
                bmp = new Bitmap(ms);

            }
            finally
            {
                if (ms != null)
                {
                    ms.Flush();
                    ms = null;
                }
            }

            return bmp;
        }

        public byte[] BitmapToByte(Bitmap bitmap)
        {
            MemoryStream ms = new MemoryStream();


            try
            {
                bitmap.Save(ms, ImageFormat.Jpeg);
                // The return value is taken before the finally block closes the stream, and the
                // returned array stays valid afterwards.
                return ms.GetBuffer();
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
            }
        }

        public Bitmap ByteToImage(byte[] bytes)
        {
            Bitmap bmp = null;
            MemoryStream ms = new MemoryStream(bytes);

            try
            {
                bmp = new Bitmap(ms);

            }
            finally
            {
                if (ms != null)
                {
                    ms = null;
                }
            }

            return bmp;

        }


        /// <summary>
        /// Returning false makes ASP.NET use a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
