using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机
    /// </summary>
    public class UserBusiness
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public DateTime createTime { get; set; }
    }
}
