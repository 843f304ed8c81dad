/*
 * Extends the city pricing rule with per-city settings for one car type or worker type: display
 * order and client, free grabs for non-members, fee switches each paired with an amount,
 * phone-number privacy, dispatch distance settings, worker package prices and the linked
 * dictionary rows.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市车型（或工种）设置：areaId 为城市编码，areaSettingsCarTypeId 为车型或工种字典的 id，
    /// 继承来的 carTypeId 为它的编码
    /// </summary>
    public class AreaSettings : AreaPriceRule
    {
        /// <summary>
        /// areaId is a string here, while Area.cityId is a long, so the two must be converted to
        /// match.
        /// </summary>
        public string areaId { get; set; }
        public Guid areaSettingsCarTypeId { get; set; }
        /// <summary>
        /// 1 启用，0 禁用
        /// </summary>
        public int status { get; set; }
        public int sortId { get; set; }
        /// <summary>
        /// 非会员免费抢单数
        /// </summary>
        public int freeOrdersNotVip { get; set; }
        /// <summary>
        /// 自动开放师傅数
        /// </summary>
        public int AutoOpenCount { get; set; }
        /// <summary>
        /// 展示订单类型
        /// </summary>
        public int ordertype { get; set; }
        public decimal ManpowerPriceAsOrder { get; set; }
        public decimal OrderBargain { get; set; }
        public decimal SysCommissionFre1 { get; set; }
        public decimal SysCommissionFre2 { get; set; }
        public decimal SysCommissionFre3 { get; set; }
        /// <summary>
        /// 展示端：1 C端，2 B端，3 BC端
        /// </summary>
        public int location { get; set; }
        /// <summary>
        /// The bond, service, settled and info-fee settings each come as a bool switch with a
        /// decimal amount beside it.
        /// </summary>
        public bool checkBondStatus { get; set; }
        public decimal checkBondValue { get; set; }
        public bool serviceStatus { get; set; }
        public decimal serviceValue { get; set; }
        public bool SettledStatus { get; set; }
        public decimal SettledValue { get; set; }
        public bool InfoFeeStatus { get; set; }
        public decimal InfoFeeValue { get; set; }
        public bool isOpenGreenChanel { get; set; }
        public bool isPrivacyOrderTel { get; set; }
        public bool isMovePrivacyOrderTel { get; set; }
        public string orderPrivacyTelNums { get; set; }
        /// <summary>
        /// 派单距离策略
        /// </summary>
        public int orderDistanceStrategy { get; set; }
        /// <summary>
        /// The kilometre and interval fields pair up by position, first, second and third.
        /// </summary>
        public decimal firstKilometers { get; set; }
        public decimal secondKilometers { get; set; }
        public decimal thridKilometers { get; set; }
        public decimal firstInterval { get; set; }
        public decimal secondInterval { get; set; }
        public decimal thridInterval { get; set; }
        public string remorks { get; set; }
        /// <summary>
        /// 工种套餐定价（JSON）
        /// </summary>
        public string workerPackage { get; set; }
        /// <summary>
        /// Unlike updateTime in other settings, insertTime is non-nullable and always carries a
        /// value.
        /// </summary>
        public DateTime insertTime { get; set; }
        /// <summary>
        /// carTypeData and workerTypeData are plain properties for the linked dictionary rows;
        /// nothing in this class fills them.
        /// </summary>
        public CarTypeDictionary carTypeData { get; set; }
        public WorkerTypeDictionary workerTypeData { get; set; }
    }
}
