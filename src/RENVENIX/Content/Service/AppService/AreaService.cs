/*
 * Static entry points for Area data: each call builds a fresh instance of the Area service class
 * of the same name in the Content.Service namespace and forwards its arguments unchanged, so no
 * state is kept between calls.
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
        public static class AreaService
        {
            public static Area GetAreaByCityId(string cityId)
            {
                return new RENVENIX.Content.Service.AreaService().GetAreaByCityId(cityId);
            }

            public static Page<Area> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
            {
                return new RENVENIX.Content.Service.AreaService().Page(pageIndex, pageSize, where, orderBy);
            }

            public static bool Remove(string id)
            {
                return new RENVENIX.Content.Service.AreaService().Remove(id);
            }
        }
    }
}
