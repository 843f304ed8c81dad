/*
 * Holds one top-up tier: the amount paid and the extra amount given with it.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 货主充值的金额档位
    /// </summary>
    public class UserShipperChargeAmount
    {
        public Guid id { get; set; }
        public decimal amount { get; set; }
        public decimal giveAmount { get; set; }
        public DateTime createTime { get; set; }
    }
}
