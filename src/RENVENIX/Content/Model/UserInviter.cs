/*
 * Holds one promoter account: the name, a sex code, phone, city, a lock flag and the creation
 * time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 推广员（wap 邀请人）；邀请来的货主记在 UserShipper.inviterId
    /// </summary>
    public class UserInviter
    {
        public Guid id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// An int code, like sex on UserBusiness.
        /// </summary>
        public int sex { get; set; }
        public string tel { get; set; }
        public string city { get; set; }
        public bool isLock { get; set; }
        public DateTime createTime { get; set; }
    }
}
