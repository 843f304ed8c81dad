// Stand-in for the short-link service (an outside HTTP API, makeShortURL) that settings/cityqr_list.aspx calls.
// GET <ShortUrlApi>?urls=<long url>&name=<label> answers, as plain text, a short link /s/<code> of this site; the links
// are kept in the file named by the appSetting "ShortUrlStore" (code, long url and label per line), and GET /s/<code>
// redirects to the long url. Both paths are mapped to this handler in web.config.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace ShortUrl
{
    public class ShortUrlHandler : IHttpHandler
    {
        private static readonly object sync = new object();

        public bool IsReusable
        {
            get { return true; }
        }

        private static string StorePath()
        {
            string path = ConfigurationManager.AppSettings["ShortUrlStore"] ?? "App_Data/shorturls.txt";
            return Path.IsPathRooted(path) ? path : HostingEnvironment.MapPath("~/" + path);
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            string path = StorePath();
            if (request.Path.StartsWith(request.ApplicationPath.TrimEnd('/') + "/s/"))
            {
                string code = request.Path.Substring(request.Path.LastIndexOf('/') + 1);
                string line = File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(code + "\t")) : null;
                if (line == null)
                {
                    response.StatusCode = 404;
                    response.Write("short link not found");
                    return;
                }
                response.Redirect(line.Split('\t')[1], false);
                return;
            }
            string url = request.QueryString["urls"];
            if (string.IsNullOrEmpty(url))
            {
                response.StatusCode = 400;
                response.Write("urls missing");
                return;
            }
            string hash;
            using (var md5 = MD5.Create())
            {
                hash = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(url)).Take(4).Select(b => b.ToString("x2")));
            }
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!File.Exists(path) || !File.ReadAllLines(path).Any(l => l.StartsWith(hash + "\t")))
                {
                    File.AppendAllText(path, hash + "\t" + url + "\t" + request.QueryString["name"] + Environment.NewLine);
                }
            }
            response.ContentType = "text/plain";
            response.Write(new Uri(request.Url, request.ApplicationPath.TrimEnd('/') + "/s/" + hash));
        }
    }
}
