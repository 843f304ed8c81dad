/*
 * Holds push settings for one car type in one city, or nationwide when areaId is "1".
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市车型推送设置（areaId 为城市编码，"1" 为全国）
    /// </summary>
    public class CarPushAreaSetting
    {
        public Guid id { get; set; }
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        /// <summary>
        /// 推送前校验保证金
        /// </summary>
        public bool checkBondStatus { get; set; }
        public int status { get; set; }
        public DateTime insertTime { get; set; }
        public DateTime? updateTime { get; set; }
        public CarTypeDictionary carTypeData { get; set; }
    }
}
