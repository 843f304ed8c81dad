/*
 * Links an inviting user to one invited user, with the time of the link.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 分享活动：发起人 userId 邀请到的用户 shareUserId
    /// </summary>
    public class ActivityShareCorrelation
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid shareUserId { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>被邀请人姓名（UserShipper）</summary>
        [NPoco.ResultColumn]
        public string name { get; set; }
        /// <summary>
        /// Like name, tel is a result-only column: NPoco fills it from a query such as a join but
        /// does not write it on insert or update.
        /// </summary>
        [NPoco.ResultColumn]
        public string tel { get; set; }
    }
}
