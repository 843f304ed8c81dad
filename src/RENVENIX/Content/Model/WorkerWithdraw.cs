/*
 * A worker's withdrawal request with the same fields as the driver request: amount, wallet
 * figures, bank details, and the approval and transfer codes.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人提现申请（状态同 Withdraw）
    /// </summary>
    public class WorkerWithdraw
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public decimal amount { get; set; }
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
