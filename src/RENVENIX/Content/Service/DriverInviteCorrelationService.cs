/*
 * Reads the invite relation table, where the queries treat userId as the inviting driver and
 * inviteUserId as the invited one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverInviteCorrelationService : ServiceBase<DriverInviteCorrelation>
    {
        /// <summary>
        /// 被邀请司机的邀请关系（谁邀请了他），自己注册的为 null
        /// </summary>
        public DriverInviteCorrelation GetModelByInviteUserId(string inviteUserId)
        {
            // Rows are ordered newest first, so when a driver has more than one relation row the
            // latest is returned.
            return FirstOrDefault("select * from [DriverInviteCorrelation] where inviteUserId=@0 order by createTime desc limit 1", inviteUserId);
        }

        /// <summary>
        /// 司机邀请的人数
        /// </summary>
        public int GetDriverInviteCount(Guid userId)
        {
            // Counts rows, so repeated rows for the same invitee are each counted.
            return Db.ExecuteScalar<int>("select count(*) from [DriverInviteCorrelation] where userId=@0", userId);
        }

        /// <summary>
        /// 司机邀请的全部司机
        /// </summary>
        public List<DriverInviteCorrelation> GetDriverInviteListById(Guid userId)
        {
            return Fetch("select * from [DriverInviteCorrelation] where userId=@0 order by createTime desc", userId);
        }
    }
}
