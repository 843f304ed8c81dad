/*
 * One exam question with its category, type and level ids and its text, plus one extra column read
 * under its prefixed view name.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 考题视图（db/views.sql）
    /// </summary>
    public class V_SubjectInfo
    {
        public Guid id { get; set; }
        public Guid categoryId { get; set; }
        public Guid typeId { get; set; }
        public Guid leavelId { get; set; }
        public string content { get; set; }
        public string SubjectQuestion_remorks2 { get; set; }
        public DateTime createTime { get; set; }
    }
}
