/*
 * Holds one partner account: login data, city, lock flag, level, link to a parent partner, channel
 * and manager fields, market area, an int old-user flag, order amount and balance totals, and
 * invite and creation times.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 合伙人；channelUser 为 1 的是业务员
    /// </summary>
    public class UserPartner
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public int sex { get; set; }
        public string tel { get; set; }
        public string pwd { get; set; }
        public string salt { get; set; }
        public string city { get; set; }
        public bool isLock { get; set; }
        public int userLevel { get; set; }
        /// <summary>上级合伙人 id</summary>
        public string parentId { get; set; }
        public int channelUser { get; set; }
        public string channel { get; set; }
        public string managerUser { get; set; }
        public string marketArea { get; set; }
        public int isOldUser { get; set; }
        public decimal orderAmount { get; set; }
        public decimal totalBalance { get; set; }
        public DateTime serviceInviteTime { get; set; }
        public DateTime createTime { get; set; }
    }
}
