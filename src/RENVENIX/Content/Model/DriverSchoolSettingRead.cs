/*
 * Tracks how many times one driver has studied one school article, pointing at a
 * DriverSchoolSetting id through schoolSettingId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机学习记录
    /// </summary>
    public class DriverSchoolSettingRead
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public Guid schoolSettingId { get; set; }
        public int StudyCount { get; set; }
        public DateTime createTime { get; set; }
    }
}
