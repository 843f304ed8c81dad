/*
 * Lists a user's bound payout accounts, split by bankName into WeChat and non-WeChat ones, newest
 * first, and removes an account by its id.
 */
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用户绑定的收款账户
    /// </summary>
    public class UserBankService : ServiceBase<UserBank>
    {
        /// <summary>
        /// 支付宝（或银行卡）账户，新绑的在前；userType 1 代言人、2 司机、3 工人
        /// </summary>
        public List<UserBank> GetAliPayList(string userId, int userType)
        {
            // coalesce turns a null bankName into an empty string, so an account with no bank name
            // lands in this list.
            return Fetch("select * from [UserBank] where userId=@0 and userType=@1 and coalesce(bankName,'')<>'微信' order by createTime desc", userId, userType);
        }

        /// <summary>
        /// 微信账户，新绑的在前
        /// </summary>
        public List<UserBank> GetWxList(string userId, int userType)
        {
            return Fetch("select * from [UserBank] where userId=@0 and userType=@1 and bankName='微信' order by createTime desc", userId, userType);
        }

        /// <summary>
        /// 解绑
        /// </summary>
        public void Delete(UserBank model)
        {
            // Passes the id as text to the base Remove, which deletes by the key column.
            Remove(model.id.ToString());
        }
    }
}
