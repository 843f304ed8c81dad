/*
 * Holds one day's ranking figures for a driver: finished and five-star order counts and earnings.
 * The driver's name, phone and area name are copied in as text.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机每日排行统计
    /// </summary>
    public class DriverRanking
    {
        public Guid id { get; set; }
        public Guid driverId { get; set; }
        public string driverName { get; set; }
        public string driverTel { get; set; }
        public string areaName { get; set; }
        public int finishOrderCount { get; set; }
        public int fiveStarOrderCount { get; set; }
        public decimal orderSalary { get; set; }
        public DateTime insertTime { get; set; }
    }
}
