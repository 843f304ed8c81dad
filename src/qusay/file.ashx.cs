/*
 * Takes one uploaded image, stores it in Aliyun OSS and answers with JSON. ProcessRequest passes
 * the first posted file to SaveHttpPostedFile. That method checks the extension against an allowed
 * list, builds a unique key under /upload/sys/ and uploads the stream. The returned key is then
 * prefixed with the OssPublicUrl app setting, or a built-in base when that setting is missing, to
 * form the public address sent back with code 200. Any exception, including the
 * ObreliaExecptionExt thrown for a missing file, an unsupported extension or a failed upload,
 * becomes a code 500 reply whose msg is the exception message.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using RENVENIX.Repository;

namespace RENVENIX.Web.admin.qusay
{
    /// <summary>
    /// file的摘要说明
    /// </summary>
    public class file : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
        
            string uploadPath = "/upload/sys/";

            //上传文件
            HttpPostedFile file = context.Request.Files.Count > 0 ? context.Request.Files[0] : null;
            try
            {
                //调用保存方法
                string realpath = SaveHttpPostedFile(file, uploadPath);
                // An empty path means PutObject returned false; throwing here sends that case to
                // the same 500 reply as the other errors.
                if (string.IsNullOrEmpty(realpath))
                    throw new ObreliaExecptionExt("上传失败");
                realpath = (System.Configuration.ConfigurationManager.AppSettings["OssPublicUrl"] ?? "https://media-bucket.example") + realpath;
                ImgResult result = new ImgResult
                {
                    data = new string[] { realpath },
                    msg = "ok",
                    code = 200
                };
                context.Response.Write(result.ToJson());
            }
            catch (Exception ex)
            {
                //错误信息返回
                ImgResult result = new ImgResult
                {
                    msg = ex.Message,
                    code = 500
                };
                context.Response.Write(result.ToJson());
            }

        }
        /// <summary>
        /// 面向个人单文件上传
        /// </summary>
        /// <param name="upfile">上传的文件</param>
        /// <param name="uploadPath"></param>
        /// <param name="superexts">文件类型</param>
        /// <returns></returns>
        public string SaveHttpPostedFile(HttpPostedFile upfile, string uploadPath, string superexts = ".jpg|.jpeg|.bng|.bnp|.gif|.png")
        {
            if (upfile == null)
                throw new ObreliaExecptionExt("请选择文件");
            //后缀
            string fileExtension = System.IO.Path.GetExtension(upfile.FileName).ToLower();
            // GetExtension keeps the dot and ToLower normalises case, so "photo.JPG" yields ".jpg"
            // and matches; a name without an extension fails the check.
            if (!superexts.Split('|').Contains(fileExtension))
                throw new ObreliaExecptionExt("上传格式不支持");

            // A new GUID per upload gives each file its own key, so uploads with the same name do
            // not overwrite each other.
            string newFileName = uploadPath + Guid.NewGuid().ToString() + fileExtension;
            bool isUpload = new AliyunOSSHelper(ConfigService.IsDev).PutObject(upfile.InputStream, newFileName);
            return isUpload ? newFileName : string.Empty;

        }
        
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 返回结果
        /// </summary>
        class ImgResult
        {
            /// <summary>
            /// 返回码
            /// </summary>
            public int code { get; set; }
            /// <summary>
            /// 数据总数，distupload.aspx 类型不用返回
            /// </summary>
            public int dataCount { get; set; }
            /// <summary>
            /// 返回图片的列表 全路径
            /// </summary>
            public string[] data { get; set; }
            /// <summary>
            /// 提供错误提示 成功返回 OK
            /// </summary>
            public string msg { get; set; }
        }
    }
}
