/*
 * Links one user Guid to one push level Guid and records when the link changed.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户（司机或工人）当前的推送等级
    /// </summary>
    public class UserLeavelCorrelation
    {
        public Guid id { get; set; }
        public Guid useId { get; set; }
        public Guid userLeavelId { get; set; }
        public DateTime updateTime { get; set; }
    }
}
