using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人
    /// </summary>
    public class UserWorker
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public DateTime createTime { get; set; }
    }
}
