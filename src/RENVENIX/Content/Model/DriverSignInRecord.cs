/*
 * Marks whether a driver invited to training signed in, tying back to the invite by inviteId. It
 * also records the area, the time and the staff member who signed the driver in.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机培训签到记录（status 1 已签到 0 未签到）
    /// </summary>
    public class DriverSignInRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        /// <summary>
        /// 邀约记录（DriverInviteRecord.id）
        /// </summary>
        public Guid inviteId { get; set; }
        public int signInArea { get; set; }
        public DateTime signInTime { get; set; }
        public int status { get; set; }
        public string signInUser { get; set; }
        public string remorks { get; set; }
    }
}
