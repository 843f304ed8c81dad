/*
 * A back-office administrator account: role, credentials, contact details, a lock flag, a creation
 * time and optional city and channel limits.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 后台管理员
    /// </summary>
    public class Manager
    {
        public int id { get; set; }
        /// <summary>
        /// role_id matches the role_id in ManagerRoleValue, whose rows give the role its navigation
        /// rights.
        /// </summary>
        public int role_id { get; set; }
        /// <summary>角色类型：1 超级管理员</summary>
        public int role_type { get; set; }
        public string user_name { get; set; }
        public string password { get; set; }
        /// <summary>
        /// password is stored beside a per-account salt, so checking a login must combine the
        /// entered password with the salt in the same way it was stored.
        /// </summary>
        public string salt { get; set; }
        public string real_name { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
        /// <summary>
        /// is_lock is an int flag, not a bool.
        /// </summary>
        public int is_lock { get; set; }
        public DateTime add_time { get; set; }
        /// <summary>限定管理的城市，空为不限</summary>
        public string areaname { get; set; }
        /// <summary>限定管理的渠道，空为不限</summary>
        public string channel { get; set; }
    }
}
