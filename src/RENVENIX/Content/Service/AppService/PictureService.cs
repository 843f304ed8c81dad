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
        }
    }
}
