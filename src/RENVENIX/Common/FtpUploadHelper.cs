/*
 * Sends files to an FTP server, creating a new client for each call. Upload turns any exception
 * into false and copies its message into msg. CreateDirectory lets exceptions pass to the caller.
 */
using System;
using System.IO;
using Ftp;

namespace RENVENIX.Common
{
    /// <summary>
    /// 文件上传到 FTP 服务器（安装包、文档）
    /// </summary>
    public class FtpUploadHelper
    {
        public static void CreateDirectory(string dir)
        {
            new FtpClient().MakeDirectory(dir);
        }

        /// <summary>
        /// 上传到 dir/fileName；失败时 msg 为原因
        /// </summary>
        public static bool Upload(string dir, string fileName, int fileLength, Stream stream, ref string msg)
        {
            try
            {
                new FtpClient().Upload(dir, fileName, stream);
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }
    }
}
