/*
 * A per-manager rule for access from outside the network: an allow flag and a daily open window.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 管理员登录限制：外网访问开关与开放时段
    /// </summary>
    public class ManagerSetttings
    {
        public int id { get; set; }
        public int managerId { get; set; }
        /// <summary>外网访问：1 开放时段内允许，2 关闭</summary>
        public int isAllowOpen { get; set; }
        /// <summary>
        /// The start and end are TimeSpan offsets from midnight, so 09:00 is 9 hours, and nothing
        /// here requires the start to be earlier than the end.
        /// </summary>
        public TimeSpan openStartTime { get; set; }
        public TimeSpan openEndTime { get; set; }
    }
}
