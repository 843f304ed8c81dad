/*
 * Looks up managers by id or user name and checks logins: the password check reuses the user-name
 * lookup, turns away locked accounts and compares the stored hash text with the given value or its
 * salted hash.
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
        public static class ManagerService
        {
            public static Manager GetModel(int id)
            {
                return DbHelper.CurrentDb.FirstOrDefault<Manager>("select * from [Manager] where id=@0", id);
            }

            public static Manager GetModel(string userName)
            {
                return DbHelper.CurrentDb.FirstOrDefault<Manager>("select * from [Manager] where user_name=@0", userName);
            }

            /// <summary>
            /// 按用户名和密码取未锁定的管理员；isEncrypt 为 true 时 password 是明文，先按盐加密再比对
            /// </summary>
            public static Manager GetModel(string userName, string password, bool isEncrypt)
            {
                Manager model = GetModel(userName);
                // Any is_lock value other than 0 counts as locked, so a missing account and a
                // locked one both give null.
                if (model == null || model.is_lock != 0)
                {
                    return null;
                }
                string pwd = isEncrypt ? EncryptPassword(password, model.salt) : password;
                // The comparison ignores case, so an uppercase hex hash still matches the
                // lowercase output of EncryptPassword.
                return string.Equals(model.password, pwd, StringComparison.OrdinalIgnoreCase) ? model : null;
            }

            /// <summary>
            /// 密码密文：SHA-256(密码 + 盐) 的十六进制
            /// </summary>
            public static string EncryptPassword(string password, string salt)
            {
                using (var sha = System.Security.Cryptography.SHA256.Create())
                {
                    byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password + salt));
                    // BitConverter gives text like "AB-0F-..."; dropping the dashes and
                    // lowercasing yields 64 hex characters for the 32-byte hash.
                    return BitConverter.ToString(hash).Replace("-", "").ToLower();
                }
            }
        }
    }
}
