/*
 * Describes one physical prize of a sweepstakes by name and count, linked through
 * ActivitySweepstakesSettingId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 扫码抽奖的实物奖项
    /// </summary>
    public class ActivitySweepstakesMaterialSetting
    {
        public Guid id { get; set; }
        public Guid ActivitySweepstakesSettingId { get; set; }
        public string name { get; set; }
        public int count { get; set; }
        public DateTime createTime { get; set; }
    }
}
