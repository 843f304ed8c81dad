/*
 * Holds a driver's position as decimal longitude and latitude, plus the city name. userId is a
 * string, not a Guid.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机位置
    /// </summary>
    public class DriverPoint
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public string city { get; set; }
        public decimal lng { get; set; }
        public decimal lat { get; set; }
        public DateTime updateTime { get; set; }
    }
}
