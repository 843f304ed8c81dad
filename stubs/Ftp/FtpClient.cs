// Stand-in for the FTP server that app packages and documents are uploaded to (not reachable here):
// folders and files are kept under the folder named by the appSetting "FtpLocalFolder" (relative to the site root).
using System;
using System.Configuration;
using System.IO;

namespace Ftp
{
    public class FtpClient
    {
        private static string PathOf(string path)
        {
            string folder = ConfigurationManager.AppSettings["FtpLocalFolder"];
            folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
            string full = Path.GetFullPath(Path.Combine(folder, (path ?? "").TrimStart('/')));
            if (!full.StartsWith(folder))
            {
                throw new ArgumentException("invalid path");
            }
            return full;
        }

        public void MakeDirectory(string dir)
        {
            Directory.CreateDirectory(PathOf(dir));
        }

        public void Upload(string dir, string name, Stream content)
        {
            string path = PathOf(dir.TrimEnd('/') + "/" + name);
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                throw new IOException("550 folder not found: " + dir);
            }
            using (var file = File.Create(path))
            {
                content.CopyTo(file);
            }
        }
    }
}
