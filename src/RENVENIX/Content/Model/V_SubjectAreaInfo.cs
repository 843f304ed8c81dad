/*
 * Pairs a city and car type setting with one exam question's ids and text, so questions can be
 * listed for each city and vehicle type.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市车型考题视图：SubjectAreaSetting 连 SubjectQuestion（db/views.sql）
    /// </summary>
    public class V_SubjectAreaInfo
    {
        public Guid id { get; set; }
        /// <summary>
        /// areaId is a string code, unlike the Guid ids around it.
        /// </summary>
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public Guid subjectId { get; set; }
        public Guid categoryId { get; set; }
        public Guid typeId { get; set; }
        public Guid leavelId { get; set; }
        public string content { get; set; }
        public DateTime createTime { get; set; }
    }
}
