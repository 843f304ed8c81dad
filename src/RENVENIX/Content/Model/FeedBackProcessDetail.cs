/*
 * One step in handling a feedback entry, linked by feedbackId: the manager who acted, a status
 * code and message, remarks and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 意见反馈处理过程
    /// </summary>
    public class FeedBackProcessDetail
    {
        public Guid id { get; set; }
        public Guid feedbackId { get; set; }
        /// <summary>
        /// managerId is a string, while Manager.id is an int, so matching the two needs a
        /// conversion.
        /// </summary>
        public string managerId { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public string remorks { get; set; }
        public DateTime updateTime { get; set; }
    }
}
