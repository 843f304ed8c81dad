/*
 * Logs one user's attempt to grab an order, by orderNo and user id, with the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单的抢单记录
    /// </summary>
    public class EnterSnapRecord
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public Guid userId { get; set; }
        public DateTime createTime { get; set; }
    }
}
