/*
 * Sets the sticker reward for one city and car type. areaId is a string city number while
 * carTypeId is a Guid, so the two keys use different types.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车贴奖励金额设置（每个城市、车型一条）
    /// </summary>
    public class DriverAwardSettting
    {
        public Guid id { get; set; }
        /// <summary>
        /// 城市编号（Area.cityId）
        /// </summary>
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public decimal awardAmount { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
