/*
 * Plain Guid and name pair for one question level.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 题目等级
    /// </summary>
    public class SubjectLeavel
    {
        public Guid id { get; set; }
        public string name { get; set; }
    }
}
