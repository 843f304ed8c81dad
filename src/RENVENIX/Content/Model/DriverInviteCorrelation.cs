using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机邀请关系：userId 邀请了 inviteUserId
    /// </summary>
    public class DriverInviteCorrelation
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public Guid inviteUserId { get; set; }
        /// <summary>
        /// 被邀请人注册时填的邀请人专属码
        /// </summary>
        public string uniqCode { get; set; }
        /// <summary>
        /// 被邀请司机的资料审核状态（保存司机时同步）
        /// </summary>
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
