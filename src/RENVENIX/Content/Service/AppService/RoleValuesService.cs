/*
 * Static permission check kept under a second name; it hands role, navigation name and action type
 * straight to ManagerRoleService.Exists, so both give the same answer.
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
        /// <summary>
        /// 角色权限，同 ManagerRoleService
        /// </summary>
        public static class RoleValuesService
        {
            public static bool Exists(int roleId, string navName, string actionType)
            {
                return ManagerRoleService.Exists(roleId, navName, actionType);
            }
        }
    }
}
