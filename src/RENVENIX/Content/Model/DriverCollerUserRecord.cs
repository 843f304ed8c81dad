/*
 * Logs one handout to a driver, with who handled it and when; a cancellation is recorded through
 * status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机领用记录（status 1 领用 0 取消）
    /// </summary>
    public class DriverCollerUserRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string collerUser { get; set; }
        public DateTime collerTime { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
    }
}
