/*
 * Holds one user entry on a push list; type picks the white or black list, next to a status, a
 * lock flag, a copy of the username and a remark.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 推送白名单（type 1）、黑名单（type 2）
    /// </summary>
    public class SpecialUser
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string username { get; set; }
        public int type { get; set; }
        public int status { get; set; }
        public bool isLock { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
