/*
 * One driver who has invited other drivers, with name, phone, city, unique code and the linked
 * user account's id and status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 邀请过司机的司机（视图）：UserBusiness 与其 DriverInviteCorrelation
    /// </summary>
    public class V_DriverInviteInfo
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public string uniqCode { get; set; }
        /// <summary>
        /// 最近一次邀请的时间
        /// </summary>
        public DateTime updateTime { get; set; }
        /// <summary>
        /// These two carry the linked user account's status and id under prefixed view column
        /// names, separate from this row's own id.
        /// </summary>
        public int dbo_User_status { get; set; }
        public Guid dbo_User_id { get; set; }
    }
}
