/*
 * Registers a user who starts a share campaign, with a contact name, phone, province code and city
 * name; invitees are stored in ActivityShareCorrelation under this userId.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 分享活动的发起人
    /// </summary>
    public class ActivityShare
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        /// <summary>省编码，如 101</summary>
        public string province { get; set; }
        /// <summary>城市名</summary>
        public string areas { get; set; }
        public DateTime createTime { get; set; }
    }
}
