/*
 * Defines a spend-threshold coupon prize of a sweepstakes, linked by ActivitySweepstakesSettingId;
 * totalAmount and discountAmount work as in ActivityManJianSetting.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖的满减券奖项，count 为份数
    /// </summary>
    public class ActivitySweepstakesManJianSetting
    {
        public Guid id { get; set; }
        public Guid ActivitySweepstakesSettingId { get; set; }
        public decimal totalAmount { get; set; }
        public decimal discountAmount { get; set; }
        public int count { get; set; }
        public DateTime updateTime { get; set; }
    }
}
