// Stand-in for the Aliyun OSS SDK (not served by any registry here): the calls the project makes,
// kept in a local folder instead of a cloud bucket. Objects live under <OssLocalFolder>/<bucket>/<key>
// (appSetting, relative to the site root), which the site serves at <endpoint>/<bucket>/<key>.
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace Aliyun.OSS
{
    public class OssObject
    {
        public string Key { get; set; }
        public Stream Content { get; set; }
    }

    public class OssClient
    {
        private readonly string endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            this.endpoint = (endpoint ?? "/oss").TrimEnd('/');
        }

        private static string PathOf(string bucketName, string key)
        {
            string folder = ConfigurationManager.AppSettings["OssLocalFolder"] ?? "oss";
            if (!Path.IsPathRooted(folder))
            {
                folder = HostingEnvironment.MapPath("~/" + folder);
            }
            string path = Path.GetFullPath(Path.Combine(folder, bucketName, key));
            if (!path.StartsWith(Path.GetFullPath(Path.Combine(folder, bucketName))))
            {
                throw new ArgumentException("invalid object key");
            }
            return path;
        }

        public void PutObject(string bucketName, string key, Stream content)
        {
            string path = PathOf(bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
            {
                content.CopyTo(file);
            }
        }

        public OssObject GetObject(string bucketName, string key)
        {
            return new OssObject { Key = key, Content = File.OpenRead(PathOf(bucketName, key)) };
        }

        public Uri GeneratePresignedUri(string bucketName, string key, DateTime expiration)
        {
            string url = endpoint + "/" + bucketName + "/" + key + "?Expires=" + ((DateTimeOffset)expiration).ToUnixTimeSeconds();
            // a site-relative endpoint ("/oss") stays relative (Mono would read "/..." as a file path)
            return new Uri(url, url.StartsWith("/") ? UriKind.Relative : UriKind.Absolute);
        }
    }
}
