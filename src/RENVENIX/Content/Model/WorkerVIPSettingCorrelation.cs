/*
 * A membership a worker has bought: the package, the price paid, the service days and the start
 * and end of its validity.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人购买的会员套餐
    /// </summary>
    public class WorkerVIPSettingCorrelation
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid userVIPGroupSettingId { get; set; }
        public decimal amount { get; set; }
        public int serviceDays { get; set; }
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
