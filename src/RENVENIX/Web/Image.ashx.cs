/*
 * Streams an image chosen either by a picture id from the picture service or by a relative file
 * name k under ~/upload/, which takes precedence. When k is given, the resolved path must stay
 * inside the upload folder. If no local file exists, the bytes are fetched from Aliyun OSS using
 * the picture record's path. With both w and h positive, the image is thumbnailed into the
 * response; otherwise the bytes are written as they are.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;
using RENVENIX.Common.Web;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Content.Service;
using RENVENIX.Common;

namespace RENVENIX.Web
{
    /// <summary>
    /// Image 的摘要说明
    /// </summary>
    public class Image : IHttpHandler
    {
        /// <summary>
        /// 默认图片
        /// </summary>
        public const string DefaultImage = "~/upload/def.jpg";

        public void ProcessRequest(HttpContext context)
        {
            string path = DTRequest.GetString("k");
            Guid pid = DTRequest.GetString("id").ToGuid();
            // Unless both w and h come out above 0, the image is sent unscaled.
            var w = DTRequest.GetString("w").ToInt(0);
            var h = DTRequest.GetString("h").ToInt(0);
            var model = AppService.PictureService.GetPicture(pid.ToString());
            string url = string.Empty;
            if (model == null)
            {
                url = DefaultImage;
            }
            else
            {
                url = model.path; //直接oss地址
            }
            if (!string.IsNullOrEmpty(path))
            {
                url = "~/upload/" + path; //临时接口地址
            }

            string expressUrl = context.Server.MapPath(url);
            // Only the k path is checked, since it comes from the query string; for example
            // k="../web.config" maps outside ~/upload/ and yields a 404.
            if (!string.IsNullOrEmpty(path) && !IsUnderFolder(expressUrl, context.Server.MapPath("~/upload/")))
            {
                throw new HttpException(404, "Not Found");
            }

            byte[] bts = null;
            //本地不存在时走阿里云获取文件
            if (!File.Exists(expressUrl))
            {
                // The OSS key is the picture record's path even when k was given; with no record,
                // the key passed is null.
                bts = new AliyunOSSHelper(ConfigService.IsDev).GetObject(model?.path);
            }

            if (w > 0 && h > 0)
            {
                Stream s = context.Response.OutputStream;
                // The bytes fetched from OSS are passed along, or null when the local file exists.
                ImgThumbnail.Thumbnail(expressUrl, s, w, h, 90, ImgThumbnail.ImgThumbnailType.HW, bts == null ? null : bts);
                context.Response.ContentType = "image/jpeg";
            }
            else
            {
                context.Response.ContentType = "image/jpeg";
                if (bts != null)
                {
                    context.Response.BinaryWrite(bts); //输出图片
                }
                else
                {
                    var bt = File.ReadAllBytes(expressUrl);
                    context.Response.BinaryWrite(bt); //输出图片
                }
            }
        }

        private static bool IsUnderFolder(string fullPath, string baseFolder)
        {
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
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
