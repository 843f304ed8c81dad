/*
 * Holds an order reward rule for one city and car type. areaId is an int here, while
 * DriverAwardSettting and DriverInviteSetting keep it as a string, so matching across them needs a
 * conversion.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单奖励设置：城市、车型下完成单数达到 finishedOrderCount 奖励 awardAmount
    /// </summary>
    public class DriverOrderAwardSetting
    {
        public Guid id { get; set; }
        public int areaId { get; set; }
        public Guid carTypeId { get; set; }
        public int finishedOrderCount { get; set; }
        public decimal awardAmount { get; set; }
        public int status { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
