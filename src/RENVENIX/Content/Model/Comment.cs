/*
 * Records one rating of an order, linking the shipper who wrote it to the person rated. The
 * handling fields are filled in when staff process the rating.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单评价：driverId 为被评价的司机或工人
    /// </summary>
    public class Comment
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string shipperId { get; set; }
        public string driverId { get; set; }
        public int carType { get; set; }
        public int star { get; set; }
        public string content { get; set; }
        public string pics { get; set; }
        /// <summary>
        /// 处理说明
        /// </summary>
        public string reason { get; set; }
        public string dealUser { get; set; }
        /// <summary>
        /// dealTime is nullable, so an unhandled rating can leave it null.
        /// </summary>
        public DateTime? dealTime { get; set; }
        public int status { get; set; }
        /// <summary>
        /// enabled starts at 1 for every new instance, unlike status, which starts at 0.
        /// </summary>
        public int enabled { get; set; } = 1;
        public DateTime createTime { get; set; }
    }
}
