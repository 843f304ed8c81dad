/*
 * Static entry point that writes one manager log entry by forwarding all six fields to a new
 * ManagerLogService instance.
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
        public static class ManagerLogService
        {
            /// <summary>
            /// 记一条管理日志，返回新日志的 id
            /// </summary>
            public static int Add(int userId, string userName, string actionType, string remark, string contentKey, int category)
            {
                // A new service instance is built per call, so nothing is shared between log
                // writes.
                return new RENVENIX.Content.Service.ManagerLogService().Add(userId, userName, actionType, remark, contentKey, category);
            }
        }
    }
}
