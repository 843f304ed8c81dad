/*
 * One address point of an order, found by orderNo, with its type, title, address, coordinates,
 * sort order and time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单地址项：type 1 出发地 2 经停地 3 目的地
    /// </summary>
    public class OrderItem
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public int type { get; set; }
        public string title { get; set; }
        public string address { get; set; }
        public decimal lat { get; set; }
        public decimal lng { get; set; }
        /// <summary>
        /// sortId orders several points of the same type, such as more than one stop, which type
        /// alone cannot tell apart.
        /// </summary>
        public int sortId { get; set; }
        public DateTime createTime { get; set; }
    }
}
