/*
 * One entry in the admin action log: the manager's id and name, the action type, a remark, a
 * content key, a category, the client IP and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 管理员操作日志
    /// </summary>
    public class ManagerLog
    {
        public int id { get; set; }
        public int user_id { get; set; }
        /// <summary>
        /// user_name is stored next to user_id, so the log can be read without a lookup in Manager.
        /// </summary>
        public string user_name { get; set; }
        public string action_type { get; set; }
        public string remark { get; set; }
        public string content_key { get; set; }
        public int category { get; set; }
        public string user_ip { get; set; }
        public DateTime add_time { get; set; }
    }
}
