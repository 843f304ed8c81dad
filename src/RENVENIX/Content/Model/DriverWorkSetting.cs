/*
 * Holds a driver's working time span. Start and end are kept as strings rather than times, so
 * nothing here fixes their format.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机出车时段设置
    /// </summary>
    public class DriverWorkSetting
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
