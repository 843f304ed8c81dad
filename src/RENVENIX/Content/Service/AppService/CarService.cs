/*
 * Static entry points for Car data that forward to a newly created Car service instance on every
 * call, holding no state between calls.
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
        public static class CarService
        {
            public static Car FirstOrDefault(string sql, params object[] args)
            {
                return new RENVENIX.Content.Service.CarService().FirstOrDefault(sql, args);
            }

            /// <summary>
            /// Returns whatever the service's Save returns, typed as object.
            /// </summary>
            public static object Save(Car model)
            {
                return new RENVENIX.Content.Service.CarService().Save(model);
            }

            public static Page<Car> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
            {
                return new RENVENIX.Content.Service.CarService().Page(pageIndex, pageSize, where, orderBy);
            }

            public static bool Remove(string id)
            {
                return new RENVENIX.Content.Service.CarService().Remove(id);
            }
        }
    }
}
