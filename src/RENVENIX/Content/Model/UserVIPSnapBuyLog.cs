/*
 * Records one grab-fee purchase by a driver: the amount, a status code, the service days and the
 * time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机抢单会费购买记录；status 1 已支付
    /// </summary>
    public class UserVIPSnapBuyLog
    {
        public Guid id { get; set; }
        public string userId { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public int serviceDays { get; set; }
        public DateTime createTime { get; set; }
    }
}
