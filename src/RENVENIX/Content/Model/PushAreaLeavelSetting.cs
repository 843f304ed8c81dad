/*
 * Plain record that links a city code to a level Guid and a push round, with an int status and an
 * insert time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市按司机等级分轮推送设置（areaId 为城市编码）
    /// </summary>
    public class PushAreaLeavelSetting
    {
        public int id { get; set; }
        public string areaId { get; set; }
        /// <summary>
        /// Stored as a Guid, unlike this record's int id and string areaId.
        /// </summary>
        public Guid userLeavelId { get; set; }
        /// <summary>
        /// 推送轮次
        /// </summary>
        public string pushLeavel { get; set; }
        public int status { get; set; }
        public DateTime insertTime { get; set; }
    }
}
