/*
 * Records a bonus amount paid to a driver for one finished order, with the star rating and the
 * finish time kept alongside it.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机完成订单的奖励
    /// </summary>
    public class DriverBonus
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string orderNo { get; set; }
        /// <summary>
        /// 订单评价星级（5 为五星订单）
        /// </summary>
        public int evaluateStar { get; set; }
        public decimal amount { get; set; }
        public DateTime finishedTime { get; set; }
    }
}
