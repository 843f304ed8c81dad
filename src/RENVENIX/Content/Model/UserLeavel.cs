/*
 * Holds one push level with its name, its rank, and the order-count and rating thresholds, which
 * are kept separately for drivers and workers.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 推送等级（司机、工人共用），sortId 越大等级越高；达标条件分司机、工人两套
    /// </summary>
    public class UserLeavel
    {
        public Guid id { get; set; }
        public string leavelName { get; set; }
        /// <summary>
        /// Compare levels by sortId, not by name, to order them.
        /// </summary>
        public int sortId { get; set; }
        /// <summary>司机：完成单量、评分下限</summary>
        public int orderCount { get; set; }
        public decimal star { get; set; }
        /// <summary>工人：完成单量、评分下限</summary>
        public int workerOrderCount { get; set; }
        public decimal workerStar { get; set; }
    }
}
