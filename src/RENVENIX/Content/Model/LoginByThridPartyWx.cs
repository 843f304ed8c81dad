/*
 * Binds a user to a WeChat account, keyed by the user's own id, with the openId, nickname and
 * binding time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户绑定的微信账号；id 即用户 id
    /// </summary>
    public class LoginByThridPartyWx
    {
        public Guid id { get; set; }
        /// <summary>
        /// openId is kept as a string.
        /// </summary>
        public string openId { get; set; }
        public string nickname { get; set; }
        public DateTime createTime { get; set; }
    }
}
