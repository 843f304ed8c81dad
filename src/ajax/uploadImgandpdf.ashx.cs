/*
 * Accepts one admin upload of an image, PDF or Word file from fileData and stores it in OSS under
 * /upload/carResources/ with a GUID name. It then registers the file through
 * C_CarResourcesService. No duplicate check is made, so the same file sent twice is stored twice.
 * The response carries the new record id and a temporary URL, or status 0 with the exception
 * message on any failure.
 */
using RENVENIX.Common;
using RENVENIX.Common.Aliyun.OSS;
using RENVENIX.Common.WebUtility;
using RENVENIX.Content.Model;
using RENVENIX.Content.Service;
using static RENVENIX.Content.Service.AppService;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace RENVENIX.Web.admin.ajax
{
    /// <summary>
    /// uploadImgandpdf 图片与文档上传
    /// </summary>
    public class uploadImgandpdf : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //确定图片保存路径
            var dirPath = @"/upload/carResources/";
            var upfile = context.Request.Files["fileData"];
            JsonResult result = new JsonResult();
            Hashtable Table = new Hashtable();
            try
            {
                var page = new ManagePage();
                if (!page.IsAdminLogin())
                {
                    throw new ObreliaExecptionExt("非法操作");
                }
                if (upfile == null)
                {
                    throw new ObreliaExecptionExt("请选择图片");
                }
                string original = Path.GetExtension(upfile.FileName).ToLower();
                string superexts = ".jpg|.jpeg|.bng|.bnp|.gif|.png|.pdf|.doc|.docx";
                //检查扩展名  
                if (!superexts.Contains(original))
                {
                    throw new ObreliaExecptionExt("上传格式不支持");
                }
                var path = dirPath + Guid.NewGuid().ToString() + original;

                // Disposing here closes the posted stream right after the OSS upload, before any
                // record is written.
                using (Stream stream = upfile.InputStream)
                {
                   var isSuccess= new AliyunOSSHelper(ConfigService.IsDev).PutObject(stream, path);
                    if (!isSuccess)
                    {
                        throw new ObreliaExecptionExt();
                    }
                }

                // The record is added only after PutObject succeeded, so a failed upload leaves no
                // row.
                var picturaId= new C_CarResourcesService().AddPictureOrFile(path);

                result.msg = "上传成功";
                Table["id"] = picturaId;
                // The URL is built from the path read back by id from the stored record, not from
                // the local path.
                var pic = new C_CarResourcesService().GetPictureOrFile(picturaId);
                Table["path"] = new AliyunOSSHelper(ConfigService.IsDev).GetTempUrl(pic?.path);
                result.data = Table;
            }
            catch (Exception ex)
            {
                result.msg = ex.Message;
                result.status = 0;
            }
            context.Response.Write(result.ToJson());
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
