/*
 * Sets the referral reward for one city and car type: an amount per invited driver, plus a second
 * amount tied to a finished-order count.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机推荐奖励设置（每个城市、车型一条）
    /// </summary>
    public class DriverInviteSetting
    {
        public Guid id { get; set; }
        public string areaId { get; set; }
        public Guid carTypeId { get; set; }
        public decimal amount { get; set; }
        public decimal finishedOrderAmount { get; set; }
        public int finishedOrderCount { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
