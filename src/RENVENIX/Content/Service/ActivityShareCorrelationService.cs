/*
 * Counts and pages the users that one initiator brought in by sharing.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityShareCorrelationService : ServiceBase<ActivityShareCorrelation>
    {
        /// <summary>
        /// 发起人邀请到的人数
        /// </summary>
        public int GetDriverInviteCount(Guid userId)
        {
            // Counts every correlation row whose userId is the initiator.
            return Db.ExecuteScalar<int>("select count(*) from ActivityShareCorrelation where userId=@0", userId);
        }

        /// <summary>
        /// 发起人邀请到的用户，新的在前
        /// </summary>
        public Repository.Page<ActivityShareCorrelation> GetDriverInviteListByUserId(int pageIndex, int pageSize, string userId)
        {
            // The left join keeps invitations whose user is not in UserShipper, with name and tel
            // then null; the newest come first.
            return ToPage(Db.Page<ActivityShareCorrelation>(pageIndex, pageSize,
                "select c.*, s.name, s.tel from ActivityShareCorrelation c left join UserShipper s on s.id=c.shareUserId where c.userId=@0 order by c.createTime desc", userId));
        }
    }
}
