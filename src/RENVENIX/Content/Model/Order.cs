using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单
    /// </summary>
    public class Order
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public int OrderTypes { get; set; }
        public int status { get; set; }
        public int cancelStatus { get; set; }
        public string areaName { get; set; }
        public string shipperId { get; set; }
        public string businessId { get; set; }
        public decimal totalAmount { get; set; }
        public DateTime createTime { get; set; }
    }
}
