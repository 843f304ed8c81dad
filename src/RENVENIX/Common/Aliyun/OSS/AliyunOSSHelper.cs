/*
 * Stores and fetches objects in one OSS bucket chosen at construction, and signs read links that
 * last one hour. Leading slashes are stripped from every key first, so "/img/a.jpg" and
 * "img/a.jpg" name the same object. Upload and download catch any exception and report it as false
 * or null.
 */
using System;
using System.Configuration;
using System.IO;
using Aliyun.OSS;

namespace RENVENIX.Common.Aliyun.OSS
{
    /// <summary>
    /// 阿里云对象存储：上传、下载与临时访问地址；isDev 时用测试空间
    /// </summary>
    public class AliyunOSSHelper
    {
        private readonly OssClient client;
        private readonly string bucketName;

        /// <summary>
        /// The endpoint, the key pair and the bucket all come from appSettings. isDev changes only
        /// which bucket setting is read.
        /// </summary>
        public AliyunOSSHelper(bool isDev)
        {
            client = new OssClient(ConfigurationManager.AppSettings["OssEndpoint"], ConfigurationManager.AppSettings["OssAccessKeyId"], ConfigurationManager.AppSettings["OssAccessKeySecret"]);
            bucketName = ConfigurationManager.AppSettings[isDev ? "OssBucketDev" : "OssBucket"];
        }

        public bool PutObject(Stream stream, string key)
        {
            try
            {
                client.PutObject(bucketName, key.TrimStart('/'), stream);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public byte[] GetObject(string key)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    // A null key becomes an empty string here. The object's content is copied
                    // whole into memory before the bytes are returned.
                    client.GetObject(bucketName, (key ?? "").TrimStart('/')).Content.CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 对象的一小时临时访问地址；已是完整网址的原样返回
        /// </summary>
        public string GetTempUrl(string key)
        {
            if (UrlHelper.IsURL(key))
            {
                return key;
            }
            // The expiry is local time plus one hour, so a link made at 14:00 stops working at
            // 15:00.
            return client.GeneratePresignedUri(bucketName, (key ?? "").TrimStart('/'), DateTime.Now.AddHours(1)).ToString();
        }
    }
}
