/*
 * Holds a city's pricing rule for one car type, keyed by cityId and the int carTypeId: start fare,
 * distance fare, manpower and loading fees, commissions and off-hours charges. AreaSettings
 * inherits every field.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市车型计价规则（carTypeId 为车型编码）
    /// </summary>
    public class AreaPriceRule
    {
        public Guid id { get; set; }
        public long cityId { get; set; }
        public int carTypeId { get; set; }
        /// <summary>
        /// 起步价
        /// </summary>
        public decimal startMileagePrice { get; set; }
        /// <summary>
        /// 起步里程
        /// </summary>
        public decimal startMileage { get; set; }
        /// <summary>
        /// 超出起步里程每公里价
        /// </summary>
        public decimal overStartMileagePrice { get; set; }
        public decimal manpowerPrice { get; set; }
        public decimal manpowerTimeOutPrice { get; set; }
        /// <summary>
        /// 免费装卸时长（分钟）
        /// </summary>
        public int loadUnloadFreeTime { get; set; }
        public decimal loadUnloadTimeOutPrice { get; set; }
        public decimal SysCommissionPrice1 { get; set; }
        public decimal SysCommissionPrice2 { get; set; }
        public decimal SysCommissionPrice3 { get; set; }
        public decimal outWorkStartTime { get; set; }
        public decimal outWorkEndTime { get; set; }
        public decimal outWorkPrice { get; set; }
        public decimal outWorkPriceByMin { get; set; }
    }
}
