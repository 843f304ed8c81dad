using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人位置
    /// </summary>
    public class WorkerPoint
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public string city { get; set; }
        public double lng { get; set; }
        public double lat { get; set; }
    }
}
