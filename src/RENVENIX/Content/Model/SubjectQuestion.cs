/*
 * Holds one exam question's text, tagged with category, type and level Guids, plus a string naming
 * the clients it applies to.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 考题
    /// </summary>
    public class SubjectQuestion
    {
        public Guid id { get; set; }
        public Guid categoryId { get; set; }
        public Guid typeId { get; set; }
        public Guid leavelId { get; set; }
        public string content { get; set; }
        /// <summary>
        /// 适用客户端
        /// </summary>
        public string remorks2 { get; set; }
        public DateTime createTime { get; set; }
    }
}
