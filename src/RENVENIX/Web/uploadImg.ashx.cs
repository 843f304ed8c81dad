/*
 * Accepts image or audio uploads over HTTP. Each file is stored in Aliyun OSS under a GUID-based
 * key and recorded through the picture service, and the reply is JSON holding success, msg and
 * result. The act parameter picks single-image, multi-image or audio handling, and all three
 * funnel into SaveHttpPostedFile or SaveStream. SaveStream looks up the content's MD5 first, so an
 * already recorded file returns the existing picture without another upload. Each result entry
 * pairs the picture id with a temporary URL from the OSS helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Common.Web;
using RENVENIX.Content.Service;
using RENVENIX.Content.Model;
namespace RENVENIX.Web
{
    /// <summary>
    /// uploadImg 的摘要说明
    /// </summary>
    public class uploadImg : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.Headers.Set("Access-Control-Allow-Origin", "*");
            context.Response.ContentType = "text/plain";
            string act = context.Request.Params["act"] ?? "";

            string uploadPath = "/upload/user/";
            string str = "";
            // An act other than empty, multi or audio, or audio without both systype and orderno,
            // leaves str empty, so the response body is blank.
            if (act == "")
            {
                str = SingleImageUpload(context, uploadPath);
            }
            else if (act == "multi")
            {
                str = MultiImageUpload(context, uploadPath);
            }
            else if (act == "audio")
            {
                string systype = context.Request.Params["systype"] ?? "";
                string orderno = context.Request.Params["orderno"] ?? "";
                if (systype != ""&&orderno!="")
                {
                    // Audio goes under a per-order folder; for example, systype=x and orderno=7
                    // gives /upload/user/x/7/.
                    uploadPath = "/upload/user/" + systype + "/" + orderno + "/";
                    str = MultiAudioUpload(context, uploadPath);
                }
            }
            context.Response.Write(str);
        }
        private string MultiAudioUpload(HttpContext context, string uploadPath)
        {
            // result starts as the string "[]" and is replaced by the list only if every file is
            // saved. On the first exception the loop stops, files saved before it stay stored, and
            // msg carries the exception message.
            Hashtable hashtable = new Hashtable();
            hashtable["result"] = "[]";
            hashtable["msg"] = "上传成功";
            hashtable["success"] = true;
            try
            {
                List<Hashtable> list = new List<Hashtable>();
                // Enumerating Request.Files yields form field names, and each name is then used to
                // fetch its posted file.
                foreach (string str in (NameObjectCollectionBase)context.Request.Files)
                {
                    HttpPostedFile postedFile = context.Request.Files[str];
                    // Only .mp3 and .caf are accepted here, overriding the default image list.
                    Picture picture = this.SaveHttpPostedFile(postedFile, uploadPath, ".mp3|.caf");
                    list.Add(new Hashtable()
                    {
                        {
                          "id",  picture?.id.ToString()
                        },
                        {
                           "path",  new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(picture?.path)
                        }
                    });
                }
                hashtable["result"] = list;
            }
            catch (Exception ex)
            {
                hashtable["msg"] = "上传失败" + ex.Message;
                hashtable["success"] = false;
            }
            return hashtable.ToJson();
        }
        private string MultiImageUpload(HttpContext context, string uploadPath)
        {
            // Same flow and failure handling as MultiAudioUpload, but with the default image
            // extension list.
            Hashtable hashtable = new Hashtable();
            hashtable["result"] = "[]";
            hashtable["msg"] = "上传成功";
            hashtable["success"] = true;
            try
            {
                List<Hashtable> list = new List<Hashtable>();
                foreach (string str in (NameObjectCollectionBase)context.Request.Files)
                {
                    HttpPostedFile postedFile = context.Request.Files[str];
                    Picture picture = this.SaveHttpPostedFile(postedFile, uploadPath);
                    list.Add(new Hashtable()
                    {
                        {
                          "id",  picture?.id.ToString()
                        },
                        {
                          "path",  new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(picture?.path)
                        }
                    });
                }
                hashtable["result"] = list;
            }
            catch (Exception ex)
            {
                hashtable["msg"] = "上传失败" + ex.Message;
                hashtable["success"] = false;
            }
            return hashtable.ToJson();
        }

        private string SingleImageUpload(HttpContext context, string uploadPath)
        {
            // result is a nested table with id and path; on failure it stays the empty table.
            Hashtable hashtable = new Hashtable();
            Hashtable hashtable1 = new Hashtable();
            hashtable["result"] = hashtable1;
            hashtable["msg"] = "上传成功";
            hashtable["success"] = true;

            try
            {
                Picture picture = null;
                // A Base64ImageCode field takes precedence over posted files and is always stored
                // under a .jpg key, with no extension check.
                if (context.Request["Base64ImageCode"] != null)
                {
                    string path = uploadPath + Guid.NewGuid().ToString() + ".jpg";
                    picture = SaveStream(Base64StringToStream(context.Request["Base64ImageCode"]), path);
                }
                else
                {
                    HttpPostedFile upfile = null;
                    // Only the first posted file is used. With none, upfile stays null, and
                    // SaveHttpPostedFile throws, which is reported as a failure.
                    if (context.Request.Files.AllKeys.Length != 0)
                    {
                        upfile = context.Request.Files[context.Request.Files.AllKeys[0]];
                    }
                    picture = SaveHttpPostedFile(upfile, uploadPath);
                }

                hashtable1["id"] = picture?.id.ToString();
                hashtable1["path"] = new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(picture?.path);
                hashtable["result"] = hashtable1;
            }
            catch (Exception ex)
            {
                hashtable["msg"] = "上传失败" + ex.Message;
                hashtable["success"] = false;
            }
            return hashtable.ToJson();
        }
        /// <summary>
        /// 保存上传的图片
        /// </summary>
        /// <param name="upfile">上传文件</param>
        /// <param name="uploadPath">保存路径</param>
        /// <param name="superexts">格式限制</param>
        /// <returns>文件名</returns>
        public Picture SaveHttpPostedFile(HttpPostedFile upfile, string uploadPath, string superexts = ".jpg|.jpeg|.bng|.bnp|.gif|.png")
        {
            if (upfile == null)
            {
                throw new BybExecptionExt("请选择文件");
            }
            // The lower-cased extension, e.g. ".png" from "A.PNG", must occur in the
            // pipe-separated superexts text.
            string ext = Path.GetExtension(upfile.FileName).ToLower();
            if (!superexts.Contains(ext))
            {
                throw new BybExecptionExt("上传格式不支持");
            }
            string path = uploadPath + Guid.NewGuid().ToString() + ext;
            return SaveStream(upfile.InputStream, path);
        }

        /// <summary>
        /// Takes ownership of stream and disposes it. The stream is rewound to its start after
        /// hashing and before uploading, which needs a seekable stream such as the MemoryStream
        /// from Base64StringToStream. A matching MD5 returns the stored picture, and path goes
        /// unused. Otherwise a false result from PutObject throws, and only a successful upload is
        /// recorded with AddPicture.
        /// </summary>
        public Picture SaveStream(Stream stream, string path)
        {
            Picture picture = null;
            using (stream)
            {
                var md5 = Utils.GetFileMd5(stream);
                if (md5 != null && md5 != "")
                {
                    picture = AppService.PictureService.GetPictureByFileMd5(md5);
                }
                if (picture == null)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    var r = new AliyunOSSHelper(ConfigService.IsDev).PutObject(stream, path);
                    if (!r)
                    {
                        throw new BybExecptionExt("图片保存失败，请重试！");
                    }
                    picture = AppService.PictureService.AddPicture(path,md5);
                }
            }
            return picture;
        }

        private Bitmap Base64StringToImage(string inputStr)
        {
            if (inputStr.IndexOf(",") > -1)
            {
                inputStr = inputStr.Substring(inputStr.IndexOf(",") + 1);
            }
            byte[] arr = Convert.FromBase64String(inputStr);
            MemoryStream memStream = new MemoryStream(arr);
            Bitmap bmp = new Bitmap(memStream);
            return bmp;
        }
        /// <summary>
        /// Strips a data-URL prefix up to the first comma, so "data:image/png;base64,iVBOR…"
        /// becomes "iVBOR…". Invalid Base64 throws FormatException, which SingleImageUpload reports
        /// as a failed upload.
        /// </summary>
        private Stream Base64StringToStream(string inputStr)
        {
            if (inputStr.IndexOf(",") > -1)
            {
                inputStr = inputStr.Substring(inputStr.IndexOf(",") + 1);
            }
            byte[] arr = Convert.FromBase64String(inputStr);
            MemoryStream memStream = new MemoryStream(arr);
            return memStream;
        }

        /// <summary>
        /// Returning false gives each request its own handler instance.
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
