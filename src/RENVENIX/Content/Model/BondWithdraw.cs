/*
 * Holds a driver's request to get back a bond, keeping the driver's name and phone as they were at
 * request time, the bank account to pay into and a bond trade number.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机退保证金申请（记下申请时司机的姓名、电话）；totalBalance 为所缴保证金，amount 为退款金额。状态同 Withdraw
    /// </summary>
    public class BondWithdraw
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public decimal totalBalance { get; set; }
        /// <summary>
        /// amount is kept apart from totalBalance, so a refund can differ from the bond paid.
        /// </summary>
        public decimal amount { get; set; }
        public string bankName { get; set; }
        public string bankNo { get; set; }
        public string bankUser { get; set; }
        public string bondTradeNo { get; set; }
        public int applyStatus { get; set; }
        public int dealStatus { get; set; }
        /// <summary>
        /// Nullable, so a request that has not been dealt with has no deal time.
        /// </summary>
        public DateTime? dealTime { get; set; }
        public string remark { get; set; }
        public DateTime createTime { get; set; }
    }
}
