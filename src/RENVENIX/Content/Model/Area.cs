using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 开通城市
    /// </summary>
    public class Area
    {
        public Guid id { get; set; }
        public long cityId { get; set; }
        public string name { get; set; }
        public int status { get; set; }
    }
}
