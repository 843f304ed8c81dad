/*
 * Records one balance movement for a shipper: the related order number, an external transaction
 * number, a type code, the amount and bonus amount, and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 货主余额流水；type 1 微信充值、2 支付宝充值、3 余额支付订单
    /// </summary>
    public class UserShipperChargeLog
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string orderNo { get; set; }
        public string outTransNo { get; set; }
        public int type { get; set; }
        public decimal amount { get; set; }
        public decimal giveAmount { get; set; }
        public DateTime createTime { get; set; }
    }
}
