/*
 * Records one invitation from staff to a driver for training: when and in which area it was made,
 * and the template message sent. If the invitation failed, it also holds an error type and
 * message.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 后台邀约司机培训的记录（status 1 成功 0 失败）
    /// </summary>
    public class DriverInviteRecord
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public DateTime trainTime { get; set; }
        /// <summary>
        /// trainArea is an int area number, unlike the string areaId used by the award and invite
        /// settings.
        /// </summary>
        public int trainArea { get; set; }
        public int trainTempMessageType { get; set; }
        public string trainTempMessageContent { get; set; }
        public int status { get; set; }
        public int errorType { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// 邀约人（管理员姓名）
        /// </summary>
        public string invateUser { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
