/*
 * Accepts one admin image upload from the fileData field and answers with JSON holding the picture
 * id and a temporary OSS URL. SaveHttpPostedFile checks the extension and builds a GUID-named path
 * under /upload/sys/. SaveStream then hashes the file and either reuses an existing picture with
 * the same MD5 or uploads to OSS and records a new one. Every failure, including a missing admin
 * login, is thrown and becomes status 0 with the exception message.
 */
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Common.WebUtility;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using PictureService = RENVENIX.Content.Service.AppService.PictureService;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace RENVENIX.Web.admin.ajax
{
    /// <summary>
    /// uploadImg 图片上传
    /// </summary>
    public class uploadImg : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //确定图片保存路径
            var dirPath = @"/upload/sys/";
            var upfile = context.Request.Files["fileData"];
            JsonResult result = new JsonResult();
            Hashtable Table = new Hashtable();
            try
            {
                var page = new ManagePage();
                // The login check is inside the try, so an unauthenticated caller gets a JSON
                // error instead of a redirect script.
                if (!page.IsAdminLogin())
                {
                    throw new ObreliaExecptionExt("非法操作");
                }

                var model = this.SaveHttpPostedFile(upfile, dirPath);
                result.msg = "上传成功";
                // When the MD5 matched an earlier picture, id and path come from that record, not
                // from the path built for this upload.
                Table["id"] = model?.id.ToString();
                Table["path"] = new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(model?.path);
                result.data = Table;
            }
            catch (Exception ex)
            {
                result.msg = ex.Message;
                result.status = 0;
            }
            context.Response.Write(result.ToJson());
        }
     

        public Picture SaveHttpPostedFile(HttpPostedFile upfile, string uploadPath, string superexts = ".jpg|.jpeg|.bng|.bnp|.gif|.png")
        {
            if (upfile == null)
            {
                throw new ObreliaExecptionExt("请选择文件");
            }
            string original = Path.GetExtension(upfile.FileName).ToLower();
            //检查扩展名  
            if (!superexts.Contains(original))
            {
                throw new ObreliaExecptionExt("上传格式不支持");
            }
            // A fresh GUID per upload, as in /upload/sys/<guid>.png, keeps object names unique.
            // The extension is already lower-cased.
            var path = uploadPath + Guid.NewGuid().ToString() + original;
            return this.SaveStream(upfile.InputStream, path);
        }

        /// <summary>
        /// 按MD5查重后保存到OSS
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public Picture SaveStream(Stream stream, string path)
        {
            Picture picture = null;
            // The using block disposes the posted stream after hashing and uploading.
            using (stream)
            {
                string fileMD5 = Utils.GetFileMd5(stream);
                // Without a hash there is nothing to match, so the file is uploaded as new.
                if (fileMD5 != null && fileMD5 != "")
                {
                    picture = PictureService.GetPictureByFileMd5(fileMD5);
                }
                if (picture == null)
                {
                    // Rewinds before uploading, since hashing may have read the stream to its end.
                    stream.Seek(0, SeekOrigin.Begin);
                    var isSuccess = new AliyunOSSHelper(ConfigService.IsDev).PutObject(stream, path);
                    if (!isSuccess)
                    {
                        throw new ObreliaExecptionExt("图片保存失败，请重试！");
                    }
                    picture=PictureService.AddPicture(path, fileMD5);
                }
            }
            return picture;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
