/*
 * Reads the packages workers bought: a user's latest purchase, and list filters handed to
 * MoneyFilter.Member.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人购买的会员套餐
    /// </summary>
    public class WorkerVIPSettingCorrelationService : ServiceBase<WorkerVIPSettingCorrelation>
    {
        /// <summary>
        /// 工人最近购买的套餐
        /// </summary>
        public WorkerVIPSettingCorrelation GetTopOneVIPSettingByUserId(string userId)
        {
            // Newest by createTime; null when the user bought none.
            return FirstOrDefault("select * from [WorkerVIPSettingCorrelation] where userId=@0 order by createTime desc limit 1", userId);
        }

        /// <summary>
        /// 见 MoneyFilter.Member
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            return MoneyFilter.Member(sql, key, value, false);
        }
    }
}
