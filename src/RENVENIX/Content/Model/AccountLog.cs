/*
 * Holds one ledger entry of income or withdrawal for a driver, worker or spokesperson, with the
 * amount, commission, online and offline parts and a total balance.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 账户流水（司机、工人、代言人的收入与提现）；type 1 线上收入、2 线下收入、3 提现…，userType 2 司机、3 工人
    /// </summary>
    public class AccountLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid parentId { get; set; }
        public string parentName { get; set; }
        public string fromUser { get; set; }
        public string fromName { get; set; }
        public int giveby { get; set; }
        public int type { get; set; }
        public decimal amount { get; set; }
        public decimal brokerage { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public decimal totalBalance { get; set; }
        /// <summary>
        /// The codes in the class summary match the 司机 and 工人 values of AppUserIdentity.
        /// </summary>
        public int userType { get; set; }
        public string orderNo { get; set; }
        public string remark { get; set; }
        public DateTime createTime { get; set; }
    }
}
