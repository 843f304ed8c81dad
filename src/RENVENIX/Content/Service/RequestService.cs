/*
 * Logs request timing. Start puts a running Stopwatch in HttpContext.Current.Items under "sw", and
 * End, given that stopwatch and the response text, appends one tab-separated line to the
 * configured file.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 请求日志：开始计时，结束时把地址、耗时和响应长度记入 appSetting RequestLog 指的文件（未配置则不记）
    /// </summary>
    public class RequestService
    {
        public void Start()
        {
            HttpContext.Current.Items["sw"] = Stopwatch.StartNew();
        }

        public void End(Stopwatch sw, string response)
        {
            string path = ConfigurationManager.AppSettings["RequestLog"];
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            HttpRequest request = HttpContext.Current.Request;
            // The fields are time, method, raw URL, elapsed ms and response length. A null
            // stopwatch leaves the ms field as just "ms", and a null response logs 0.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}ms\t{4}", DateTime.Now, request.HttpMethod, request.RawUrl, sw?.ElapsedMilliseconds, response?.Length ?? 0);
            // A relative setting such as logs/req.log is mapped under the application root.
            path = Path.IsPathRooted(path) ? path : HostingEnvironment.MapPath("~/" + path);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, line + Environment.NewLine);
        }
    }
}
