/*
 * Records one withdrawal request by an endorser, with the bank details to pay into and the balance
 * figures at request time. Approval and transfer are tracked by two separate status codes, so an
 * approved request can still be unpaid or failed.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人提现申请；余额为申请时的快照
    /// </summary>
    public class EndorserWithdraw
    {
        public Guid id { get; set; }
        public Guid endorserId { get; set; }
        public decimal amount { get; set; }
        public decimal totalBalance { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public string bankName { get; set; }
        public string bankNo { get; set; }
        public string bankUser { get; set; }
        /// <summary>1 待审核，2 同意，3 拒绝</summary>
        public int applyStatus { get; set; }
        /// <summary>1 未转账，2 已转账，3 转账失败</summary>
        public int dealStatus { get; set; }
        public string remarks { get; set; }
        public DateTime? dealTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
