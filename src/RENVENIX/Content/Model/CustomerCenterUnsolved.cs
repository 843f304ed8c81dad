/*
 * Lists one reason a question can stay unsolved; it is linked to questions through
 * CustomerCenterUnsolvedCorrelation rows.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 未解决原因
    /// </summary>
    public class CustomerCenterUnsolved
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public DateTime createTime { get; set; }
    }
}
