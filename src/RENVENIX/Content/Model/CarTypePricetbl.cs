/*
 * Stores one price configuration for a car code and lists the cities it covers in a single
 * comma-separated string. Finding a city's price therefore means splitting City rather than doing
 * a plain equality match.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用车价格配置
    /// </summary>
    public class CarTypePricetbl
    {
        public Guid Id { get; set; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string Sku { get; set; }
        public int CarCode { get; set; }
        /// <summary>
        /// 城市名，逗号分隔
        /// </summary>
        public string City { get; set; }
        public decimal dayPrice { get; set; }
        public decimal hourPrice { get; set; }
        public decimal perPrice { get; set; }
        public decimal startMileagePrice { get; set; }
        /// <summary>
        /// startMileage sits beside startMileagePrice and overStartMileagePrice as separate
        /// decimals, and no code here combines them into a fare.
        /// </summary>
        public decimal startMileage { get; set; }
        public decimal overStartMileagePrice { get; set; }
        public decimal driRunFee { get; set; }
        public decimal driverHeplFee { get; set; }
        public decimal driverHelpFee2 { get; set; }
        public decimal driverMoveFee { get; set; }
        public decimal driverMoveFee2 { get; set; }
        public decimal driverGiveHand { get; set; }
        public decimal driverGiveHand2 { get; set; }
        public string Remark { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
