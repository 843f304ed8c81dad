/*
 * Holds one row for each device a pushed order reached: the order, user and device, the push type,
 * the range and the distance.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单推送记录：每推给一台设备一条
    /// </summary>
    public class PushOrderRecordLog
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string userId { get; set; }
        public string mobileId { get; set; }
        public int pushType { get; set; }
        /// <summary>
        /// 推送范围（公里）
        /// </summary>
        public int range { get; set; }
        /// <summary>
        /// Decimal, so it can keep fractions, while range above is a whole number.
        /// </summary>
        public decimal distance { get; set; }
        public DateTime createTime { get; set; }
    }
}
