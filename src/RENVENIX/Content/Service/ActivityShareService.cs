/*
 * Fetches a user's share record and supplies the filters for the share list.
 */
using System;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityShareService : ServiceBase<ActivityShare>
    {
        public ActivityShare GetModelByUserId(string userId)
        {
            // Gives the first share record of the user.
            return FirstOrDefault("select * from ActivityShare where userId=@0", userId);
        }

        /// <summary>
        /// keywords 姓名或电话，star/end 发起时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // Unlike AccountLogService, keys here are matched with case, so "Keywords" is not
            // recognised.
            switch (key)
            {
                case "keywords":
                    sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    // DateTime.Parse throws on a malformed date, so bad star or end input fails
                    // before any query runs.
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    // The end bound is exclusive: midnight of a day leaves that whole day out.
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
            }
            // Unknown keys return false, marking them as not handled.
            return false;
        }
    }
}
