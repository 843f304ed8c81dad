/*
 * A worker's coordinates and city; userId is a string here, not a Guid.
 */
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
        public decimal lng { get; set; }
        public decimal lat { get; set; }
    }
}
