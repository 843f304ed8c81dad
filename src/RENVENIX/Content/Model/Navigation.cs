/*
 * One node of the back-office menu tree, with its parent, name, title, link, sort order, lock flag
 * and action types.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 后台导航菜单
    /// </summary>
    public class Navigation
    {
        public int id { get; set; }
        /// <summary>
        /// Each node points up through parent_id and holds no list of children, so building the
        /// tree means grouping the nodes by parent_id.
        /// </summary>
        public int parent_id { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        public string link_url { get; set; }
        public int sort_id { get; set; }
        public int is_lock { get; set; }
        /// <summary>
        /// action_type is a single string, the same field name ManagerRoleValue uses for the
        /// actions a role may take on a nav_name.
        /// </summary>
        public string action_type { get; set; }
    }
}
