/*
 * Each row ties one help-center question to one unsolved reason by their Guid ids, giving a
 * many-to-many link.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 常见问题与未解决原因的关联
    /// </summary>
    public class CustomerCenterUnsolvedCorrelation
    {
        public Guid id { get; set; }
        public Guid customerCenterQuestionId { get; set; }
        public Guid customerCenterUnsolvedId { get; set; }
    }
}
