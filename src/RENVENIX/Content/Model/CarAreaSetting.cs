/*
 * Opens one car type in one city with a sort order and a status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型开通地区（areaId 为城市编码）
    /// </summary>
    public class CarAreaSetting
    {
        public Guid id { get; set; }
        public string areaId { get; set; }
        /// <summary>
        /// This carTypeId is a Guid, unlike the int carTypeId of AreaPriceRule, so the two cannot
        /// be compared directly.
        /// </summary>
        public Guid carTypeId { get; set; }
        public int sortId { get; set; }
        public int status { get; set; }
        public DateTime insertTime { get; set; }
        public DateTime? updateTime { get; set; }
        public CarTypeDictionary carTypeData { get; set; }
    }
}
