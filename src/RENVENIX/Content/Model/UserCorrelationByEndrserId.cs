/*
 * Query result row for one user an endorser referred: the name, phone, referral time and the
 * number of orders that user finished.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人推荐的用户及其完成订单数（查询结果）
    /// </summary>
    public class UserCorrelationByEndrserId
    {
        public Guid userId { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        /// <summary>推荐时间</summary>
        public DateTime createTime { get; set; }
        public int finishedOrderCount { get; set; }
    }
}
