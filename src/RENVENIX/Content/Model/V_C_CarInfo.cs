/*
 * One row of the vehicle archive list, giving a driver's identity, phone and cities alongside the
 * car's type, brand, plate, engine number, unique code, status, notes and key registration and
 * insurance dates.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车辆档案列表（视图：C_CarInfo 与 C_CarDateDetail）
    /// </summary>
    public class V_C_CarInfo
    {
        public Guid id { get; set; }
        public string driverName { get; set; }
        public string tel { get; set; }
        public string idCardNum { get; set; }
        public string originCity { get; set; }
        public string city { get; set; }
        /// <summary>
        /// carType and carBrand are nullable Guids, so a car record can exist without either being
        /// set.
        /// </summary>
        public Guid? carType { get; set; }
        public Guid? carBrand { get; set; }
        public string plateNo { get; set; }
        public string carEngineNo { get; set; }
        public string carUniqCode { get; set; }
        /// <summary>0 正常，1 已过户，2 已报废</summary>
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
        /// <summary>
        /// All four certificate and insurance dates are nullable and can each be missing on their
        /// own.
        /// </summary>
        public DateTime? carPlateRegisterDate { get; set; }
        public DateTime? carDengPingDate { get; set; }
        public DateTime? carShangYeXianDate { get; set; }
        public DateTime? carQiangZhiXianDate { get; set; }
    }
}
