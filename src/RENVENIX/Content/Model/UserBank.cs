/*
 * Holds one payout account a user has bound: the owner, which kind of user owns it, the account's
 * name and number, and a nickname.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户绑定的收款账户；userType 1 代言人、2 司机、3 工人；bankName 为 "微信" 的是微信账户，其余是支付宝或银行卡
    /// </summary>
    public class UserBank
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public int userType { get; set; }
        public string bankName { get; set; }
        public string bankNo { get; set; }
        public string nickName { get; set; }
        public DateTime createTime { get; set; }
    }
}
