/*
 * Records that one user redeemed a code for one ActivityExchangeSetting, keeping the code text and
 * the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 兑换码兑换记录
    /// </summary>
    public class ActivityExchangeRecordLog
    {
        public Guid id { get; set; }
        public Guid activityExchangeSettingId { get; set; }
        public Guid userId { get; set; }
        public string code { get; set; }
        public DateTime createTime { get; set; }
    }
}
