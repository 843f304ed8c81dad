/*
 * Holds one driver qualification check: the submitted picture, a status code and message, and
 * creation, update and two end times.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机资格证认证：status 0 待认证 1 通过 2 失败 3 审核中
    /// </summary>
    public class UserDriverJobCheck
    {
        public Guid id { get; set; }
        public Guid userid { get; set; }
        public string picture { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
        /// <summary>
        /// Both end times are nullable, so either may be unset.
        /// </summary>
        public DateTime? endtime { get; set; }
        public DateTime? endtime2 { get; set; }
    }
}
