/*
 * Records a driver's request to change vehicle, keeping the old and new car type codes and plate
 * numbers side by side. updateTime is nullable and starts as null.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机车辆变更记录（status 0 待审核 1 已通过）
    /// </summary>
    public class DriverVehicleChangeRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public int oldCarType { get; set; }
        public int newCarType { get; set; }
        public string oldCarNo { get; set; }
        public string newCarNo { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
