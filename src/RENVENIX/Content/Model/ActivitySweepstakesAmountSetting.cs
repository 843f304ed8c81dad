/*
 * Describes one cash prize of a sweepstakes activity, with its amount, a count of prizes and the
 * WeChat flag used by the redeem-code cash reward.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖的现金（红包）奖项
    /// </summary>
    public class ActivitySweepstakesAmountSetting
    {
        public Guid id { get; set; }
        public Guid ActivitySweepstakesSettingId { get; set; }
        public decimal amount { get; set; }
        public int count { get; set; }
        public bool isMarkWx { get; set; }
        public DateTime createTime { get; set; }
    }
}
