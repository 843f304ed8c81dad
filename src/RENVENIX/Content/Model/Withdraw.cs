/*
 * A driver's withdrawal request with payout bank details and two status codes, one for approval
 * and one for the transfer.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机提现申请；申请时的钱包余额一并记下。applyStatus 1 待审核、2 同意、3 拒绝；dealStatus 1 未转账、2 已转账、3 转账失败
    /// </summary>
    public class Withdraw
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public decimal amount { get; set; }
        /// <summary>
        /// These three wallet figures are stored with the request rather than read later.
        /// </summary>
        public decimal totalBalance { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public string bankName { get; set; }
        public string bankNo { get; set; }
        public string bankUser { get; set; }
        public int applyStatus { get; set; }
        public int dealStatus { get; set; }
        /// <summary>
        /// dealTime is nullable, so a request can be stored before it is processed.
        /// </summary>
        public DateTime? dealTime { get; set; }
        public string remark { get; set; }
        public DateTime createTime { get; set; }
    }
}
