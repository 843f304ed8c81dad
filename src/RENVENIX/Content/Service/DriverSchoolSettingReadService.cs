/*
 * Reads driver-school study records: all of one user's records, plus keywords, star and end
 * filters for base paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverSchoolSettingReadService : ServiceBase<DriverSchoolSettingRead>
    {
        /// <summary>
        /// 司机的全部学习记录
        /// </summary>
        public IEnumerable<DriverSchoolSettingRead> GetListAllByType(string userId)
        {
            return Fetch("select * from [DriverSchoolSettingRead] where userId=@0", userId);
        }

        /// <summary>
        /// 条件：keywords 用户姓名或电话，star、end 学习时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "keywords":
                    // One parameter serves all four like tests. The union lets the keyword match a
                    // user in either UserBusiness or UserWorker by name or tel.
                    sql.Append("and userId in (select id from [UserBusiness] where name like @0 or tel like @0 union select id from [UserWorker] where name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    // star is inclusive and end exclusive; unparsable dates throw.
                    sql.Append("and createTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
