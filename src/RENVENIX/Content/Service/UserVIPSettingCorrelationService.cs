/*
 * Reads the VIP packages drivers have bought: the latest purchase for a driver, and list filters
 * that add a package recommend-type key before the shared MoneyFilter.Member keys.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 司机购买的会员套餐
    /// </summary>
    public class UserVIPSettingCorrelationService : ServiceBase<UserVIPSettingCorrelation>
    {
        /// <summary>
        /// 司机最近购买的套餐
        /// </summary>
        public UserVIPSettingCorrelation GetTopOneVIPSettingByUserId(string userId)
        {
            // Ordering by createTime descending makes the first row the latest purchase; a driver
            // with no purchase gets null.
            return FirstOrDefault("select * from [UserVIPSettingCorrelation] where userId=@0 order by createTime desc limit 1", userId);
        }

        /// <summary>
        /// viptype 套餐推荐类型；其余见 MoneyFilter.Member
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "viptype")
            {
                // Matches purchases whose package has the given recommendType, looked up through
                // UserVIPGroupSetting.
                sql.Append("and userVIPGroupSettingId in (select id from [UserVIPGroupSetting] where recommendType=@0)", value);
                return true;
            }
            return MoneyFilter.Member(sql, key, value, true);
        }
    }
}
