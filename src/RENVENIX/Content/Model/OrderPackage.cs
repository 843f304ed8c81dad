/*
 * Links an order, found by orderNo, to a Package through packageId with a count; Order.Packages
 * holds rows of this type.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单服务项
    /// </summary>
    public class OrderPackage
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public Guid packageId { get; set; }
        public int count { get; set; }
        public DateTime createTime { get; set; }
    }
}
