/*
 * Holds one entry in a driver's referral reward account. Each row carries an amount and a
 * totalBalance for one withdrawal or reward, and separate approval and transfer states.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机推荐奖励账户流水（type 0 提现 1 推荐奖励 2 首单奖励；applyStatus 1 待审核 2 同意 3 拒绝）
    /// </summary>
    public class DriverInviteAccountLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public decimal amount { get; set; }
        public decimal totalBalance { get; set; }
        public int type { get; set; }
        public int applyStatus { get; set; }
        public int dealStatus { get; set; }
        public DateTime? dealTime { get; set; }
        public string reason { get; set; }
        public DateTime createTime { get; set; }
    }
}
