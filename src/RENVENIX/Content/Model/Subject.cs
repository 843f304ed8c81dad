/*
 * Links one exam question Guid to one answer Guid, as a plain pair of keys.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 考题与答案的对应
    /// </summary>
    public class Subject
    {
        public Guid id { get; set; }
        public Guid questionId { get; set; }
        public Guid answerdId { get; set; }
    }
}
