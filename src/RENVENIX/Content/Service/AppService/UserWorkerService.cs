/*
 * Static entry points for worker users, each forwarding to a UserWorkerService created anew by the
 * Service property; the paged worker list goes through the base Page, while the full, picture and
 * expiry lists call their own service methods.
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
        public static class UserWorkerService
        {
            /// <summary>
            /// New instance per access; no state survives between calls.
            /// </summary>
            private static RENVENIX.Content.Service.UserWorkerService Service
            {
                get { return new RENVENIX.Content.Service.UserWorkerService(); }
            }

            public static UserWorker GetById(string id)
            {
                return Service.GetById(id);
            }

            public static Page<UserWorker> GetWorkerList(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                // GetWorkerList is the generic base Page with the caller's where set and sort
                // order.
                return Service.Page(page, size, where, orderBy);
            }

            public static List<UserWorker> GetAllWorkerList(Dictionary<string, string> where, string orderBy)
            {
                return Service.GetAllWorkerList(where, orderBy);
            }

            public static Page<UserWorker> GetWorkerPicList(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                return Service.GetWorkerPicList(page, size, where, orderBy);
            }

            /// <summary>
            /// Paging arguments pass unchanged to the service's expiry query.
            /// </summary>
            public static Page<UserWorker> GetWorkerListExpire(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                return Service.GetWorkerListExpire(page, size, where, orderBy);
            }
        }
    }
}
