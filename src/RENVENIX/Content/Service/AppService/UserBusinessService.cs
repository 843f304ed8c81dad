/*
 * Static entry points for business users, each forwarding to a UserBusinessService made fresh
 * through the Service property. The three invite lists share one paged service query and differ
 * only in the extra SQL condition and the final flag they pass; each condition ties the user row
 * to invite or claim records by user id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 静态服务入口
    /// </summary>
    public static partial class AppService
    {
        public static class UserBusinessService
        {
            /// <summary>
            /// Creates a new service on every read; nothing is shared between calls.
            /// </summary>
            private static RENVENIX.Content.Service.UserBusinessService Service
            {
                get { return new RENVENIX.Content.Service.UserBusinessService(); }
            }

            public static UserBusiness GetById(string id)
            {
                return Service.GetById(id);
            }

            public static bool Delete(string id)
            {
                return Service.Remove(id);
            }

            public static Page<UserBusiness> Page(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                return Service.Page(page, size, where, orderBy);
            }

            /// <summary>
            /// Same call as Page, with no filter beyond the caller's where set.
            /// </summary>
            public static Page<UserBusiness> GetDriverList(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                return Service.Page(page, size, where, orderBy);
            }

            public static IEnumerable<UserBusiness> GetAllDriverList(Dictionary<string, string> where, string orderBy)
            {
                return Service.GetDriverList(where, orderBy);
            }

            /// <summary>
            /// 邀请池：全部司机
            /// </summary>
            public static Page<UserBusiness> GetDriverListByInvite(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                // An empty extra condition leaves the where set as the only filter.
                return Service.GetInviteDriverList(page, size, where, orderBy, "", false);
            }

            /// <summary>
            /// 待签到：已邀请成功的司机
            /// </summary>
            public static Page<UserBusiness> GetDriverListBySignIn(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                // Adds a correlated EXISTS on DriverInviteRecord: the driver qualifies when any
                // invite record for its id has a status above 0.
                return Service.GetInviteDriverList(page, size, where, orderBy,
                    "and exists (select 1 from DriverInviteRecord r where r.userId=[UserBusiness].id and r.status>0)", false);
            }

            /// <summary>
            /// 已被管理员领取的司机
            /// </summary>
            public static Page<UserBusiness> GetDriverListByCollar(int page, int size, Dictionary<string, string> where, string orderBy)
            {
                // Requires a DriverCollerUserRecord row with status exactly 1 for the driver, and
                // passes true as the last flag, unlike the other two lists.
                return Service.GetInviteDriverList(page, size, where, orderBy,
                    "and exists (select 1 from DriverCollerUserRecord c where c.userId=[UserBusiness].id and c.status=1)", true);
            }

            public static void SetDriverLeavelInfo(string id)
            {
                Service.SetDriverLeavelInfo(id);
            }

            public static void DriverUpdateBaseInfo(DriverBaseInfoInput input, string userId)
            {
                Service.DriverUpdateBaseInfo(input, userId);
            }
        }
    }
}
