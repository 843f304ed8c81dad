/*
 * Static entry points for shipper users: lookup, paged and full lists, delete and lock, each
 * forwarded to a new UserShipperService built by the Service property.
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
        public static class UserShipperService
        {
            /// <summary>
            /// Builds a new service per access, so consecutive calls share no instance.
            /// </summary>
            private static RENVENIX.Content.Service.UserShipperService Service
            {
                get { return new RENVENIX.Content.Service.UserShipperService(); }
            }

            public static UserShipper GetById(string id)
            {
                return Service.GetById(id);
            }

            public static Page<UserShipper> Page(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                return Service.Page(page, size, where, orderBy);
            }

            public static List<UserShipper> GetAllList(Dictionary<string, string> where, string orderBy)
            {
                return Service.GetAllList(where, orderBy);
            }

            /// <summary>
            /// Delete maps to the service's Remove and returns its success flag.
            /// </summary>
            public static bool Delete(string id)
            {
                return Service.Remove(id);
            }

            /// <summary>
            /// isLock chooses locking or unlocking, remark is passed along, and the service's int
            /// result comes back unchanged.
            /// </summary>
            public static int Lock(string id, bool isLock, string remark)
            {
                return Service.Lock(id, isLock, remark);
            }
        }
    }
}
