/*
 * Reads driver VIP packages by id and supplies the filter keys that select packages through their
 * correlation rows. Both keys use a subquery on UserVIPGroupSettingCorrelation, so a package
 * matches if any of its rows carries the given car type or area.
 */
using System;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 司机会员套餐
    /// </summary>
    public class UserVIPGroupSettingService : ServiceBase<UserVIPGroupSetting>
    {
        public UserVIPGroupSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// cartypeid 车型、areaid 城市：套餐适用于该车型或城市
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "cartypeid":
                    // The IN subquery lets a package linked to the same car type through several
                    // rows still appear once.
                    sql.Append("and id in (select userVIPGroupSettingId from [UserVIPGroupSettingCorrelation] where carTypeId=@0)", value);
                    return true;
                case "areaid":
                    sql.Append("and id in (select userVIPGroupSettingId from [UserVIPGroupSettingCorrelation] where areaId=@0)", value);
                    return true;
            }
            // Returning false tells the caller this key was not handled here.
            return false;
        }
    }
}
