/*
 * A plain data holder for one car's dates, tied to its car through carId; it has no behaviour, so
 * rules on the dates are not kept by this class.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案的日期：上牌、车评、商业险与强制险到期
    /// </summary>
    public class C_CarDateDetail
    {
        public Guid id { get; set; }
        public Guid carId { get; set; }
        /// <summary>
        /// Each date is a nullable DateTime, so a date that was never recorded reads as null, not
        /// as a default date.
        /// </summary>
        public DateTime? carPlateRegisterDate { get; set; }
        public DateTime? carDengPingDate { get; set; }
        public DateTime? carShangYeXianDate { get; set; }
        public DateTime? carQiangZhiXianDate { get; set; }
    }
}
