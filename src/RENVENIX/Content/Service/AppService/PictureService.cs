/*
 * Static entry points for pictures: fetch one by id, fetch one by the file's MD5 hash, and add a
 * picture from a path and its MD5, each through a new PictureService instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 静态服务入口
    /// </summary>
    public static partial class AppService
    {
        public static class PictureService
        {
            public static Picture GetPicture(string id)
            {
                return new RENVENIX.Content.Service.PictureService().GetPicture(id);
            }

            public static Picture GetPictureByFileMd5(string md5)
            {
                return new RENVENIX.Content.Service.PictureService().GetPictureByFileMd5(md5);
            }

            public static Picture AddPicture(string path, string md5)
            {
                return new RENVENIX.Content.Service.PictureService().AddPicture(path, md5);
            }
        }
    }
}
