/*
 * A pending coupon grant: the user, the coupon, who asked for it and why, its status, remarks and
 * times.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 待审核的发券申请（status 见 DiscountRecordStatus）
    /// </summary>
    public class PreSendDiscountRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid discountId { get; set; }
        public string operatorUser { get; set; }
        public string reason { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime insertTime { get; set; }
        /// <summary>
        /// insertTime is required, while updateTime stays null until it is set.
        /// </summary>
        public DateTime? updateTime { get; set; }
    }
}
