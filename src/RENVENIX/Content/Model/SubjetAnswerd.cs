/*
 * Holds one candidate answer text for a question Guid, with a flag that marks whether it is the
 * correct one.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 考题的备选答案
    /// </summary>
    public class SubjetAnswerd
    {
        public Guid id { get; set; }
        public Guid questiontId { get; set; }
        public string answerd { get; set; }
        /// <summary>
        /// 正确答案
        /// </summary>
        public bool isStandard { get; set; }
        public DateTime createTime { get; set; }
    }
}
