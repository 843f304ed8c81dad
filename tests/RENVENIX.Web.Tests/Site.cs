using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using MySql.Data.MySqlClient;
using NPOI.HSSF.UserModel;
using Xunit;

namespace RENVENIX.Web.Tests
{
    /// <summary>
    /// Starts the site once for all tests, the way README does (scripts/start.sh), on test ports and a new database.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>TEST_PORT_BASE (default 18000) moves all three ports, so that checkouts can test side by side.</summary>
        public static readonly int PortBase = int.TryParse(Environment.GetEnvironmentVariable("TEST_PORT_BASE"), out int b) ? b : 18000;
        public static readonly int SitePort = PortBase + 80, DbPort = PortBase + 7, FcgiPort = PortBase + 9;
        public string Root { get; }
        public string RunDir { get; }
        public string SiteDir { get; }

        public SiteFixture()
        {
            Root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "RENVENIX.Web.csproj")))
            {
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            }
            RunDir = Path.Combine(Root, ".run-test");
            SiteDir = Path.Combine(RunDir, "site");
            Script("stop.sh");
            if (Directory.Exists(RunDir))
            {
                Directory.Delete(RunDir, true);
            }
            // The test's own build of the site, whose payment stand-ins get merchant keys (the shipped settings leave them empty).
            Run("dotnet", "build RENVENIX.Web.csproj -c Release -nologo -v q -p:SiteDir=" + SiteDir + "/");
            string config = Path.Combine(SiteDir, "web.config");
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "key=\"(WxPayKey|AlipayKey|BaiduPayKey|DouyinPayKey)\" value=\"\"", m => m.Value.Replace("value=\"\"", "value=\"" + PayKey + "\"")));
            string output = Script("start.sh", skipBuild: true);
            Assert.True(output.Contains("site: http://127.0.0.1:" + SitePort), output);
        }

        /// <summary>The merchant key the tests give every payment stand-in of their site.</summary>
        public const string PayKey = "test-merchant-key";

        private string Script(string name, bool skipBuild = false)
        {
            return Run("bash", "scripts/" + name, skipBuild);
        }

        private string Run(string file, string args, bool skipBuild = false)
        {
            var psi = new ProcessStartInfo(file, args)
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["SITE_PORT"] = SitePort.ToString();
            psi.EnvironmentVariables["DB_PORT"] = DbPort.ToString();
            psi.EnvironmentVariables["FCGI_PORT"] = FcgiPort.ToString();
            psi.EnvironmentVariables["RUN_DIR"] = RunDir;
            psi.EnvironmentVariables["SITE_DIR"] = SiteDir;
            psi.EnvironmentVariables["SKIP_BUILD"] = skipBuild ? "1" : "";
            using (var p = Process.Start(psi))
            {
                string stderr = p.StandardError.ReadToEndAsync().Result;
                string stdout = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return stdout + stderr;
            }
        }

        public void Dispose()
        {
            Script("stop.sh");
        }

        public MySqlConnection Db()
        {
            var conn = new MySqlConnection("Server=127.0.0.1;Port=" + DbPort + ";Database=renvenix;Uid=renvenix;Pwd=renvenix_site;SslMode=None;CharSet=utf8mb4");
            conn.Open();
            return conn;
        }

        public object Scalar(string sql, params object[] args)
        {
            using (var conn = Db())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                return cmd.ExecuteScalar();
            }
        }

        public int Execute(string sql, params object[] args)
        {
            using (var conn = Db())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The newest code the DingTalk stand-in wrote to its outbox for this name.
        /// </summary>
        public string LastCode(string realName)
        {
            string line = File.ReadAllLines(Path.Combine(SiteDir, "App_Data", "dingtalk-outbox.txt")).Last(l => l.Contains(realName + " "));
            return Regex.Match(line, @"(\d{6})").Groups[1].Value;
        }

        public AdminClient Client()
        {
            return new AdminClient(this);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// A browser session: cookies, GET, and WebForms postbacks that carry the page's hidden fields.
    /// </summary>
    public class AdminClient
    {
        private readonly SiteFixture site;
        private readonly HttpClient http;
        public string Url { get; private set; }
        public string Html { get; private set; }

        public AdminClient(SiteFixture site)
        {
            this.site = site;
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            http.BaseAddress = new Uri("http://127.0.0.1:" + SiteFixture.SitePort);
            http.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0 Safari/537.36");
        }

        private string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        public string Get(string path)
        {
            return Read(http.GetAsync(path).Result);
        }

        /// <summary>
        /// Sends a header with every later request, as a proxy in front of the site does.
        /// </summary>
        public AdminClient Header(string name, string value)
        {
            http.DefaultRequestHeaders.Add(name, value);
            return this;
        }

        /// <summary>
        /// Posts the current page back to itself with its hidden fields and the given fields.
        /// </summary>
        public string Post(IDictionary<string, string> fields)
        {
            var data = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                data[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            }
            foreach (var kv in fields)
            {
                data[kv.Key] = kv.Value;
            }
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            var target = new Uri(new Uri(http.BaseAddress, Url), action);
            return Read(http.PostAsync(target, new FormUrlEncodedContent(data)).Result);
        }

        public string Post(params string[] nameValues)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields[nameValues[i]] = nameValues[i + 1];
            }
            return Post(fields);
        }

        /// <summary>
        /// Posts the current page back like Post and returns the answer's bytes (an export's file); the page stays current.
        /// </summary>
        public byte[] Download(params string[] nameValues)
        {
            var data = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => HttpUtility.HtmlDecode(m.Groups[2].Value));
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                data[nameValues[i]] = nameValues[i + 1];
            }
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            return http.PostAsync(new Uri(new Uri(http.BaseAddress, Url), action), new FormUrlEncodedContent(data)).Result.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Posts a body (form fields or a multipart upload) to a path, as a page's script does.
        /// </summary>
        public string PostTo(string path, HttpContent content)
        {
            return Read(http.PostAsync(path, content).Result);
        }

        /// <summary>
        /// Logs in on login.aspx: asks for the DingTalk code, reads it from the stand-in's outbox, signs in.
        /// </summary>
        public AdminClient Login(string user = "admin", string password = "admin888", string realName = "系统管理员")
        {
            Get("/admin/login.aspx");
            Post("txtUserName", user, "btnSendCode", "x");
            Post("txtUserName", user, "txtPassword", password, "txtCode", site.LastCode(realName), "btnSubmit", "x");
            Assert.Equal("/admin/index.aspx", Url);
            return this;
        }

        /// <summary>
        /// Passes safeverify.aspx with the code the DingTalk stand-in sent, as the withdraw actions need.
        /// </summary>
        public AdminClient SafeVerify(string realName = "系统管理员")
        {
            Get("/admin/safeverify.aspx");
            Post("btnSendCode", "x");
            Post("btnCheck", "x", "txtCode", site.LastCode(realName));
            return this;
        }

        /// <summary>
        /// Text of the element with the given id (first match), tags removed.
        /// </summary>
        public string Text(string id)
        {
            var m = Regex.Match(Html, "id=\"" + id + "\"[^>]*>(.*?)</", RegexOptions.Singleline);
            return HttpUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")).Trim();
        }

        /// <summary>
        /// Value of the input with the given name.
        /// </summary>
        public string Value(string name)
        {
            var m = Regex.Match(Html, "<input[^>]*name=\"" + name + "\"[^>]*>");
            return HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
    }

    public static class Xls
    {
        /// <summary>The first sheet of an exported .xls: its rows, each the text of its cells.</summary>
        public static List<string[]> Sheet(byte[] xls)
        {
            var sheet = new HSSFWorkbook(new MemoryStream(xls)).GetSheetAt(0);
            return Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => sheet.GetRow(i)?.Cells.Select(x => x.ToString()).ToArray() ?? new string[0]).ToList();
        }
    }
}
