/*
 * Records one sticker reward paid to a driver. It keeps a copy of the driver's name and phone and
 * the amount, with separate fields tracking approval and transfer.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机车贴奖励记录（applyStatus 1 待审核 2 同意 3 拒绝；dealStatus 1 未转账 2 已转账）
    /// </summary>
    public class DriverAwardRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public decimal awardAmount { get; set; }
        /// <summary>
        /// 发放时司机的钱包余额
        /// </summary>
        public decimal totalBalance { get; set; }
        public int applyStatus { get; set; }
        public int dealStatus { get; set; }
        /// <summary>
        /// dealTime is nullable, so unprocessed records can keep it null, while createTime can
        /// never be null.
        /// </summary>
        public DateTime? dealTime { get; set; }
        public string reason { get; set; }
        /// <summary>
        /// 司机所在城市
        /// </summary>
        public string remark { get; set; }
        public DateTime createTime { get; set; }
    }
}
