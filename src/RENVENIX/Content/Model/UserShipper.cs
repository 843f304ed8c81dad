using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 货主（C 端用户）
    /// </summary>
    public class UserShipper
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public DateTime createTime { get; set; }
    }
}
