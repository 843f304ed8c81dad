/*
 * Records one driver membership fee payment: the amount, a trade number, status and pay type
 * codes, the city and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机会员费支付记录；status 1 成功；payType 1 微信、2 支付宝、其他余额
    /// </summary>
    public class UserVIPAccountLog
    {
        public Guid id { get; set; }
        /// <summary>
        /// A string here, unlike the Guid user keys on similar logs.
        /// </summary>
        public string userId { get; set; }
        public decimal amount { get; set; }
        public string orderTradeNo { get; set; }
        public int status { get; set; }
        public int payType { get; set; }
        public string city { get; set; }
        public DateTime createTime { get; set; }
    }
}
