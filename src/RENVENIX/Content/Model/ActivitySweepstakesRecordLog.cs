/*
 * Records one win in a sweepstakes: the activity, the prize item and the user who won it.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖中奖记录
    /// </summary>
    public class ActivitySweepstakesRecordLog
    {
        public Guid id { get; set; }
        public Guid activitySweepstakesSettingsId { get; set; }
        /// <summary>所中奖项 id</summary>
        public Guid activitySweepstakesSettingsItemId { get; set; }
        public Guid userId { get; set; }
        /// <summary>已兑奖（已处理）</summary>
        public bool isExchange { get; set; }
        /// <summary>
        /// Nullable, unlike createTime, so a record can exist without an exchange time.
        /// </summary>
        public DateTime? exchageTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
