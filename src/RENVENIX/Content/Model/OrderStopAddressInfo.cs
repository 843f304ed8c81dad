/*
 * One stop point of an order, found by orderNo, with its title, address, coordinates, sort order,
 * an optional arrival time and a creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单经停地到达记录
    /// </summary>
    public class OrderStopAddressInfo
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string title { get; set; }
        public string address { get; set; }
        public decimal lat { get; set; }
        public decimal lng { get; set; }
        public int sortId { get; set; }
        /// <summary>
        /// arriveTime is nullable, so a stop with no recorded arrival holds null.
        /// </summary>
        public DateTime? arriveTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
