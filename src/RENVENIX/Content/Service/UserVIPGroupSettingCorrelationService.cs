/*
 * Manages the rows that tie one driver VIP package to its cities, car types and privileges. Rows
 * are looked up and deleted by package id, and Add always gives the row a fresh id before
 * inserting it.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 司机会员套餐适用的城市、车型与特权；各方法的 id 为套餐 id
    /// </summary>
    public class UserVIPGroupSettingCorrelationService : ServiceBase<UserVIPGroupSettingCorrelation>
    {
        public List<UserVIPGroupSettingCorrelation> GetListById(object groupId)
        {
            // The id is turned into a string with ToString before binding, so a null groupId
            // throws NullReferenceException before any query runs.
            return Fetch("select * from [UserVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId.ToString());
        }

        public UserVIPGroupSettingCorrelation GetModelById(Guid groupId)
        {
            // Returns only the first matching row, or null when the package has none; a package
            // with several rows needs GetListById instead.
            return FirstOrDefault("select * from [UserVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId);
        }

        public void DeleteById(Guid groupId)
        {
            // Removes every correlation row of the package in one statement.
            Execute("delete from [UserVIPGroupSettingCorrelation] where userVIPGroupSettingId=@0", groupId);
        }

        /// <summary>
        /// 新增一行（每次新 id，同一对象可反复加入）
        /// </summary>
        public void Add(UserVIPGroupSettingCorrelation model)
        {
            // Overwriting id on the caller's object means the object carries the new row's id
            // after the call.
            model.id = Guid.NewGuid();
            Insert(model);
        }
    }
}
