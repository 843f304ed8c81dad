/*
 * Records one freeze of a user: the reason, remarks, the manager who applied it, its length, its
 * status and the times it was created, inserted and finished.
 */
using System;

namespace RENVENIX.Content.Model.Ext
{
    /// <summary>
    /// 司机冻结记录：status 0 生效中，1 已结束（解冻或被新记录替代）
    /// </summary>
    public class UserBlockRecord
    {
        public Guid id { get; set; }
        public Guid userid { get; set; }
        public string reason { get; set; }
        public string remarks { get; set; }
        public string managerUser { get; set; }
        /// <summary>冻结时长（小时）</summary>
        public float interval { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
        public DateTime insertTime { get; set; }
        /// <summary>
        /// finishedTime is nullable and stays null until set, which fits a record whose status is
        /// still 0.
        /// </summary>
        public DateTime? finishedTime { get; set; }
    }
}
