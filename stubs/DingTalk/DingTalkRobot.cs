// Stand-in for the DingTalk group robot (outside service, not reachable here).
// Instead of posting to the robot's webhook it appends each message, with the time and the
// webhook it was meant for, to the outbox file named by the appSetting "DingTalkOutbox".
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace DingTalk
{
    public class DingTalkRobot
    {
        private readonly string webhook;

        public DingTalkRobot(string webhook)
        {
            this.webhook = webhook;
        }

        public void SendText(string content)
        {
            string path = ConfigurationManager.AppSettings["DingTalkOutbox"];
            if (!Path.IsPathRooted(path))
            {
                path = HostingEnvironment.MapPath("~/" + path);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + webhook + "\t" + content + Environment.NewLine);
        }
    }
}
