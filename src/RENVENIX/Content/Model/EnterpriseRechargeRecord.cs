/*
 * Records one top-up of an enterprise account: the paid amount, a separate giveAmount, how it was
 * paid and its trade number.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 企业充值记录；status 0 待支付、1 已到账
    /// </summary>
    public class EnterpriseRechargeRecord
    {
        /// <summary>
        /// Unlike the other records, this key is an int rather than a Guid.
        /// </summary>
        public int id { get; set; }
        public Guid enterpriseId { get; set; }
        public decimal amount { get; set; }
        public decimal giveAmount { get; set; }
        public int status { get; set; }
        public int payType { get; set; }
        public string tradeNo { get; set; }
        public string operatorUser { get; set; }
        public DateTime createTime { get; set; }
    }
}
