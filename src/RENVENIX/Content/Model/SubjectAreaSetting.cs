/*
 * Assigns one exam question to a city code and a car type Guid, with a creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市车型的考题（areaId 为城市编码，subjectId 为考题 id）
    /// </summary>
    public class SubjectAreaSetting
    {
        public Guid id { get; set; }
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public Guid subjectId { get; set; }
        public DateTime createTime { get; set; }
    }
}
