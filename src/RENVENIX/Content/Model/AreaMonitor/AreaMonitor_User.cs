/*
 * Describes one area dealer: who applied, the city and district served, its coordinates and
 * delivery range, and the review and deposit states.
 */
using System;

namespace RENVENIX.Content.Model.AreaMonitor
{
    /// <summary>
    /// 区域经销商（班长）：Status 1 申请中 2 已通过 3 已停用；PayStatus 1 已缴押金
    /// </summary>
    public class AreaMonitor_User
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
        public decimal AreaLat { get; set; }
        public decimal AreaLng { get; set; }
        /// <summary>
        /// 配送范围（公里）
        /// </summary>
        public decimal DistributionRange { get; set; }
        public int Status { get; set; }
        public int PayStatus { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// This switch is separate from Status, so a dealer can be approved yet barred from
        /// withdrawing.
        /// </summary>
        public bool DisableWithdraw { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
