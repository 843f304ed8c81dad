/*
 * Plain Guid and name pair for one question archive group.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 题目归档
    /// </summary>
    public class SubjectType
    {
        public Guid id { get; set; }
        public string name { get; set; }
    }
}
