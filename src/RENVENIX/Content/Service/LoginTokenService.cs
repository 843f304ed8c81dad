/*
 * Reads, deletes and reissues login tokens, which are keyed by user id and identity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class LoginTokenService : ServiceBase<LoginToken>
    {
        /// <summary>
        /// 用户某身份的登录令牌
        /// </summary>
        public LoginToken GetToken(string userId, int type)
        {
            return FirstOrDefault("select * from [LoginToken] where userId=@0 and type=@1", userId, type);
        }

        public int Delete(LoginToken token)
        {
            return Db.Delete(token);
        }

        /// <summary>
        /// 注销账号：删除该用户的全部令牌
        /// </summary>
        public int ClearZxToken(string userId)
        {
            // Deletes the rows for every identity type at once, not just one type.
            return Execute("delete from [LoginToken] where userId=@0", userId);
        }

        /// <summary>
        /// 换发令牌，用户须重新登录（如被锁定后）
        /// </summary>
        public int UpdateLoginToken(string userId)
        {
            // Rewrites all of the user's token rows, across types, with a new 32-hex-digit GUID
            // and the current time, so an earlier token no longer matches.
            return Execute("update [LoginToken] set token=@1, createTime=@2 where userId=@0", userId, Guid.NewGuid().ToString("N"), DateTime.Now);
        }
    }
}
