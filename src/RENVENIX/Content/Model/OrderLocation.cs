/*
 * One reported position of a user: coordinates, course, speed and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 服务中上报的行驶轨迹点
    /// </summary>
    public class OrderLocation
    {
        public Guid id { get; set; }
        /// <summary>
        /// The point is keyed by userId and has no orderNo field.
        /// </summary>
        public string userId { get; set; }
        public decimal lat { get; set; }
        public decimal lng { get; set; }
        public decimal course { get; set; }
        public decimal speed { get; set; }
        public DateTime insertTime { get; set; }
    }
}
