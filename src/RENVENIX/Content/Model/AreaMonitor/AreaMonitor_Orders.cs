/*
 * Records that an order, by OrderNo, was assigned to an area dealer, by AreaUserId.
 */
using System;

namespace RENVENIX.Content.Model.AreaMonitor
{
    /// <summary>
    /// 分给区域经销商的订单：Status 2 已分单
    /// </summary>
    public class AreaMonitor_Orders
    {
        public int Id { get; set; }
        public string AreaUserId { get; set; }
        public string OrderNo { get; set; }
        public int Status { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
