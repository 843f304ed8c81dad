/*
 * Holds moving-vehicle fees for one car code across the cities named in areas. Because areas is a
 * comma-separated list, one row can price several cities at once.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市搬家用车价格
    /// </summary>
    public class CityCarPrice
    {
        public Guid id { get; set; }
        public string remark { get; set; }
        public int carCode { get; set; }
        /// <summary>
        /// 城市名，逗号分隔
        /// </summary>
        public string areas { get; set; }
        /// <summary>
        /// Every fee is a non-nullable decimal, so an unset fee reads as 0 rather than as missing.
        /// </summary>
        public decimal carryFee { get; set; }
        public decimal over50 { get; set; }
        public decimal overtimeFee { get; set; }
        public decimal driverHelpFee { get; set; }
        public decimal driverMoveFee { get; set; }
        public decimal floorPrice { get; set; }
        public decimal dryRunFee { get; set; }
        public decimal stopPrice { get; set; }
        public DateTime createTime { get; set; }
    }
}
