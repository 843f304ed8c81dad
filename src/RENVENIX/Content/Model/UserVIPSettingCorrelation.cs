/*
 * Records one package a driver bought: the price paid, the days of service, and the start and end
 * of that service period.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机购买的会员套餐
    /// </summary>
    public class UserVIPSettingCorrelation
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid userVIPGroupSettingId { get; set; }
        public decimal amount { get; set; }
        public int serviceDays { get; set; }
        public DateTime startTime { get; set; }
        /// <summary>
        /// Stored as its own value, not worked out from startTime and serviceDays here.
        /// </summary>
        public DateTime endTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
