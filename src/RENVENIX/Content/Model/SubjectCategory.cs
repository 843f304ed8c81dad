/*
 * Plain Guid and name pair for one exam question category.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 考题类型
    /// </summary>
    public class SubjectCategory
    {
        public Guid id { get; set; }
        public string name { get; set; }
    }
}
