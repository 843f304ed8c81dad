/*
 * A worker membership package: price and discounted price, status, user group, order note, unique
 * code reference, length in days, package detail and notes.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人会员套餐
    /// </summary>
    public class WorkerVIPGroupSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public decimal amount { get; set; }
        /// <summary>
        /// discountAmount is held next to amount, so the two prices of one package are stored
        /// together.
        /// </summary>
        public decimal discountAmount { get; set; }
        public int status { get; set; }
        public int userGroup { get; set; }
        public string addOrderRemark { get; set; }
        public string uniqCodeId { get; set; }
        public int serviceDay { get; set; }
        public string packageDetail { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
