/*
 * Serves the driver invitation view with a lookup by user id, the invite reward total taken from
 * the invite account log, and the search keys used by the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class V_DriverInviteInfoService : ServiceBase<V_DriverInviteInfo>
    {
        public V_DriverInviteInfo GetModelById(string id)
        {
            // Matches on dbo_User_id, not on the view's own id; returns null when the user has no
            // row.
            return FirstOrDefault("select * from [V_DriverInviteInfo] where dbo_User_id=@0", id);
        }

        /// <summary>
        /// 司机获得的推荐奖励合计（不含提现）
        /// </summary>
        public decimal GetSumAmountById(Guid userId)
        {
            // Rows of type 0 are left out of the sum; coalesce gives 0 when nothing remains.
            return Db.ExecuteScalar<decimal>("select coalesce(sum(amount),0) from [DriverInviteAccountLog] where userId=@0 and type<>0", userId);
        }

        /// <summary>
        /// 条件：keywords 姓名或电话，name，star、end（最近邀请时间）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "keywords":
                    sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    // star is inclusive and end exclusive, and both keep the time of day;
                    // Convert.ToDateTime turns a null value into DateTime.MinValue.
                    sql.Append("and updateTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and updateTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
