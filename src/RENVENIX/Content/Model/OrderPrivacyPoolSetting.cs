/*
 * One number in the privacy number pool, with its pool key, number type, status, area, remarks,
 * pay time and creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单隐私号码池
    /// </summary>
    public class OrderPrivacyPoolSetting
    {
        public Guid id { get; set; }
        public string telNum { get; set; }
        public string poolKey { get; set; }
        public int telType { get; set; }
        /// <summary>
        /// status is a string here, not an int as in most of the other models.
        /// </summary>
        public string status { get; set; }
        public string area { get; set; }
        public string remorks { get; set; }
        /// <summary>
        /// payTime is non-nullable and reads DateTime.MinValue if never set.
        /// </summary>
        public DateTime payTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
