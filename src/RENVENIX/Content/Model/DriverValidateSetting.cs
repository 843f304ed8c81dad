/*
 * Defines one monthly sticker check window between startValidateTime and endValidateTime. The
 * window covers the cities and car types listed in two comma-separated strings and has up to three
 * sample pictures.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 每月车贴验证设置；areaId、carTypeId 是逗号分隔的城市编号和车型 id
    /// </summary>
    public class DriverValidateSetting
    {
        public Guid id { get; set; }
        /// <summary>
        /// Because areaId and carTypeId are lists held as text, matching one city or car type means
        /// splitting on commas, not comparing the whole string.
        /// </summary>
        public string areaId { get; set; }
        public string carTypeId { get; set; }
        public Guid resourcesPictureId { get; set; }
        public Guid resourcesPictureId2 { get; set; }
        public Guid resourcesPictureId3 { get; set; }
        public DateTime startValidateTime { get; set; }
        public DateTime endValidateTime { get; set; }
        public int status { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string remorks { get; set; }
        public string systemNote { get; set; }
        /// <summary>
        /// 提醒
        /// </summary>
        public string notifly { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
