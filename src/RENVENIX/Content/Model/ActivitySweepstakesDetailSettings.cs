/*
 * Gives the winning ratio of one prize in a sweepstakes; the item id can point into any of the
 * four prize tables, so it has no single table link.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖各奖项的中奖比例
    /// </summary>
    public class ActivitySweepstakesDetailSettings
    {
        public Guid id { get; set; }
        public Guid activitySweepstakesSettingsId { get; set; }
        /// <summary>奖项 id（满减、折扣、现金或实物设置的 id）</summary>
        public Guid activitySweepstakesSettingsItemId { get; set; }
        public decimal ratio { get; set; }
    }
}
