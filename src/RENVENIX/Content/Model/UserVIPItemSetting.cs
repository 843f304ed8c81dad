/*
 * Describes one membership privilege: the name, a description, a picture Guid, a remark and the
 * creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 会员特权项
    /// </summary>
    public class UserVIPItemSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string describe { get; set; }
        public Guid pictureId { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
