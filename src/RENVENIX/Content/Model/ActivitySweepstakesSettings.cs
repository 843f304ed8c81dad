/*
 * Defines a sweepstakes activity by its code; its prize tables and ratio rows refer to its id, and
 * wins are logged in ActivitySweepstakesRecordLog.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖活动
    /// </summary>
    public class ActivitySweepstakesSettings
    {
        public Guid id { get; set; }
        public string code { get; set; }
        public int intervalDays { get; set; }
        /// <summary>1 启用，0 停用</summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
