/*
 * A request between two users, with free-text location fields, a status and the time it was made.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工友好友申请：userId 申请加 friendId 为工友（status 0 待同意 1 已同意）
    /// </summary>
    public class FriendApply
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        /// <summary>
        /// A request from one user to another and a request the other way round are separate rows,
        /// because nothing here ties the pair together.
        /// </summary>
        public Guid friendId { get; set; }
        /// <summary>
        /// province, city and village are free text, and nothing here checks them.
        /// </summary>
        public string province { get; set; }
        public string city { get; set; }
        public string village { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
