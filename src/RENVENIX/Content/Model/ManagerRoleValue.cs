using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 角色的导航权限：角色 role_id 可对导航 nav_name 做 action_type
    /// </summary>
    public class ManagerRoleValue
    {
        public int id { get; set; }
        public int role_id { get; set; }
        public string nav_name { get; set; }
        public string action_type { get; set; }
    }
}
