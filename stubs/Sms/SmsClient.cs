// Stand-in for the SMS gateway (outside service, not reachable here).
// Instead of sending a text message it appends it, with the time and the phone number, to the
// outbox file named by the appSetting "SmsOutbox".
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace Sms
{
    public static class SmsClient
    {
        public static void Send(string tel, string content)
        {
            string path = ConfigurationManager.AppSettings["SmsOutbox"];
            if (!Path.IsPathRooted(path))
            {
                path = HostingEnvironment.MapPath("~/" + path);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + tel + "\t" + content + Environment.NewLine);
        }
    }
}
