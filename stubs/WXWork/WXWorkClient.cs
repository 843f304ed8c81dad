// Stand-in for the WeChat Work (enterprise WeChat) media upload API (not reachable here): instead of
// uploading, it appends the upload (time, type, file, new media id) to the outbox file named by the
// appSetting "WXWorkOutbox" (relative to the site root) and answers like the API, with that media id.
using System;
using System.Configuration;
using System.IO;
using Newtonsoft.Json;

namespace WXWork
{
    public class WXWorkClient
    {
        public string UploadMedia(string type, string filePath)
        {
            if (!File.Exists(filePath))
            {
                return JsonConvert.SerializeObject(new { errcode = 40006, errmsg = "invalid media size" });
            }
            string mediaId = Guid.NewGuid().ToString("N");
            string path = ConfigurationManager.AppSettings["WXWorkOutbox"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "upload", type, filePath, mediaId) + Environment.NewLine);
            return JsonConvert.SerializeObject(new { errcode = 0, errmsg = "ok", type, media_id = mediaId, created_at = DateTimeOffset.Now.ToUnixTimeSeconds().ToString() });
        }
    }
}
