/*
 * Uploads an image as temporary WeChat Work media and returns the raw answer. The file is named in
 * appSettings and resolved against the application base directory.
 */
using System;
using System.Configuration;
using System.IO;
using WXWork;

namespace RENVENIX.Common
{
    /// <summary>
    /// 企业微信
    /// </summary>
    public class WXWorkUtils
    {
        /// <summary>
        /// 上传临时素材（appSetting WXWorkMediaFile 指的图片），返回企业微信的应答 JSON（type、media_id，三天有效）
        /// </summary>
        public string getMid()
        {
            return new WXWorkClient().UploadMedia("image", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["WXWorkMediaFile"]));
        }
    }
}
