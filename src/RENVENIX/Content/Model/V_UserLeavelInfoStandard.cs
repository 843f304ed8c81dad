/*
 * One driver level with its display name and sort position, plus the order count and star rating
 * it needs.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 视图：司机各等级的达标标准
    /// </summary>
    public class V_UserLeavelInfoStandard
    {
        public Guid UserLeavel_id { get; set; }
        public string UserLeavel_leavelName { get; set; }
        public int UserLeavel_sortId { get; set; }
        public int orderCount { get; set; }
        public decimal star { get; set; }
    }
}
