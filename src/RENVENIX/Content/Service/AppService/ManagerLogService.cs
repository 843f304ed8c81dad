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
                var log = new ManagerLog
                {
                    user_id = userId,
                    user_name = userName,
                    action_type = actionType,
                    remark = remark,
                    content_key = contentKey,
                    category = category,
                    user_ip = RENVENIX.Common.DTRequest.GetIP(),
                    add_time = DateTime.Now
                };
                return Convert.ToInt32(DbHelper.CurrentDb.Insert(log));
            }
        }
    }
}
