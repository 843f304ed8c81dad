/*
 * Answers permission questions against ManagerRoleValue rows, each pairing a role, a navigation
 * name and an action type; a check passes when at least one matching row exists.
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
        public static class ManagerRoleService
        {
            /// <summary>
            /// 角色对导航有任一权限
            /// </summary>
            public static bool Exists(int roleId, string navName)
            {
                // action_type is not filtered, so any row for the role and navigation name is
                // enough.
                return DbHelper.CurrentDb.ExecuteScalar<int>("select count(*) from [ManagerRoleValue] where role_id=@0 and nav_name=@1", roleId, navName) > 0;
            }

            /// <summary>
            /// 角色对导航有指定的操作权限
            /// </summary>
            public static bool Exists(int roleId, string navName, string actionType)
            {
                return DbHelper.CurrentDb.ExecuteScalar<int>("select count(*) from [ManagerRoleValue] where role_id=@0 and nav_name=@1 and action_type=@2", roleId, navName, actionType) > 0;
            }
        }
    }
}
