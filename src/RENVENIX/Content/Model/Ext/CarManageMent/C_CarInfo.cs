/*
 * A flat record of one car and its driver: contact and identity fields, city codes, optional type
 * and brand references, plate and engine data, a status code, remarks and creation and update
 * times. It carries no logic. The type and brand references are nullable ids rather than objects,
 * so any lookup of the type or brand is left to the calling code.
 */
using System;

namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    /// <summary>
    /// 车辆档案：司机与车辆
    /// </summary>
    public class C_CarInfo
    {
        public Guid id { get; set; }
        public string driverName { get; set; }
        public string tel { get; set; }
        public string idCardNum { get; set; }
        /// <summary>籍贯城市编码</summary>
        public string originCity { get; set; }
        /// <summary>所在城市编码</summary>
        public string city { get; set; }
        /// <summary>C_CarType.id</summary>
        public Guid? carType { get; set; }
        /// <summary>C_CarBrand.id</summary>
        public Guid? carBrand { get; set; }
        /// <summary>
        /// carCode, plateNo and carEngineNo are free strings, and nothing here checks their format.
        /// </summary>
        public string carCode { get; set; }
        public string plateNo { get; set; }
        public string carEngineNo { get; set; }
        /// <summary>车辆识别代码</summary>
        public string carUniqCode { get; set; }
        /// <summary>0 正常，1 已过户，2 已报废</summary>
        public int status { get; set; }
        /// <summary>
        /// remorks keeps the same spelling used by the other model classes here.
        /// </summary>
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// createTime is a non-nullable DateTime and reads DateTime.MinValue if never set, while
        /// updateTime stays null until a value is assigned.
        /// </summary>
        public DateTime? updateTime { get; set; }
    }
}
