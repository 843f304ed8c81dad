// Stand-in for WeChat Pay's SDK (WxPayAPI, not served here): its log, used by the site as its general log.
// Lines go to the file named by the appSetting "PayLog" (relative to the site root); none when it is unset.
using System;
using System.Configuration;
using System.IO;

namespace WxPayAPI
{
    public class Log
    {
        public static void Info(string type, string msg, string detail = "")
        {
            Write("INFO", type, msg, detail);
        }

        public static void Debug(string type, string msg, string detail = "")
        {
            Write("DEBUG", type, msg, detail);
        }

        public static void Error(string type, string msg, string detail = "")
        {
            Write("ERROR", type, msg, detail);
        }

        private static readonly object writing = new object();

        private static void Write(string level, string type, string msg, string detail)
        {
            string path = ConfigurationManager.AppSettings["PayLog"];
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            lock (writing)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), level, type, msg, detail) + Environment.NewLine);
            }
        }
    }
}
