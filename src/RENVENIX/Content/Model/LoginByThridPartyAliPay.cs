/*
 * Binds a user to an Alipay account, keyed by the user's own id, with the Alipay user id, nickname
 * and binding time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户绑定的支付宝账号；id 即用户 id
    /// </summary>
    public class LoginByThridPartyAliPay
    {
        public Guid id { get; set; }
        /// <summary>
        /// alipayUserId is kept as a string.
        /// </summary>
        public string alipayUserId { get; set; }
        public string nick_name { get; set; }
        public DateTime createTime { get; set; }
    }
}
