/*
 * Static entry points for login tokens: looking a token up by user id and type, and deleting a
 * token, each through a new LoginTokenService instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 静态服务入口
    /// </summary>
    public static partial class AppService
    {
        public static class LoginTokenService
        {
            public static LoginToken GetToken(string userId, int type)
            {
                return new RENVENIX.Content.Service.LoginTokenService().GetToken(userId, type);
            }

            /// <summary>
            /// Passes on the int result of the service's Delete unchanged.
            /// </summary>
            public static int Delete(LoginToken token)
            {
                return new RENVENIX.Content.Service.LoginTokenService().Delete(token);
            }
        }
    }
}
