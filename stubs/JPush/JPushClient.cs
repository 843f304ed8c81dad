// Stand-in for the JPush push service (not reachable here): instead of pushing to the apps it appends
// each push (time, app, audience, time to live, apns production, alert, extras) to the outbox file
// named by the appSetting "JPushOutbox" (relative to the site root).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Jiguang.JPush
{
    public class JPushClient
    {
        private readonly string app;

        public JPushClient(string app)
        {
            this.app = app;
        }

        /// <summary>
        /// registrationIds null: every device of the app
        /// </summary>
        public bool SendPush(string alert, string[] registrationIds, IDictionary<string, string> extras, long timeToLive, bool apnsProduction)
        {
            string path = ConfigurationManager.AppSettings["JPushOutbox"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string audience = registrationIds == null ? "all" : string.Join(",", registrationIds);
            string extra = extras == null ? "" : string.Join("&", extras.Select(kv => kv.Key + "=" + kv.Value));
            File.AppendAllText(path, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), app, audience, timeToLive, apnsProduction, alert, extra) + Environment.NewLine);
            return true;
        }
    }
}
