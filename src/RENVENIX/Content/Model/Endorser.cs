/*
 * Holds an endorser profile, with the wallet total in totalAmount. Recommended users are listed in
 * EndorserCorrelation rows and withdrawals in EndorserWithdraw rows, both keyed by endorserId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人（App 用户身份之一，id 即用户 id）
    /// </summary>
    public class Endorser
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        /// <summary>专属码</summary>
        public string uniqcode { get; set; }
        public string city { get; set; }
        /// <summary>职业 EndorserDictionary.Id</summary>
        public Guid? professionId { get; set; }
        public bool isLock { get; set; }
        /// <summary>"1" 虚拟代言人（后台可改钱包金额）</summary>
        public string flag { get; set; }
        /// <summary>钱包总额</summary>
        public decimal totalAmount { get; set; }
        public DateTime createTime { get; set; }
    }
}
