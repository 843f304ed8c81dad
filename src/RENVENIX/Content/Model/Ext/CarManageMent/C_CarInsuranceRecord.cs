/*
 * One claim record for a car, tied to it through carId: a text description, two picture ids,
 * remarks and the time.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案的出险记录，createTime 为出险日期
    /// </summary>
    public class C_CarInsuranceRecord
    {
        public Guid id { get; set; }
        public Guid carId { get; set; }
        public string content { get; set; }
        /// <summary>
        /// Both picture fields are non-nullable Guids, so a picture that was never set reads as
        /// Guid.Empty, not null.
        /// </summary>
        public Guid contentPicture { get; set; }
        public Guid contentPicture1 { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
