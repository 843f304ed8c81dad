using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单评价
    /// </summary>
    public class Comment
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public int star { get; set; }
        public string content { get; set; }
        public DateTime createTime { get; set; }
    }
}
