/*
 * Supplies the search conditions for friend applications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class FriendApplyService : ServiceBase<FriendApply>
    {
        /// <summary>
        /// 条件：keywords 申请工人姓名或电话，star、end 申请时间，province、city、village
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "keywords":
                    // Matches applications whose userId belongs to any UserWorker whose name or
                    // tel contains the text, so one keyword can match several workers.
                    sql.Append("and userId in (select id from [UserWorker] where name like @0 or tel like @0)", "%" + value + "%");
                    return true;
                case "star":
                    // star is inclusive and end exclusive on createTime; any other key returns
                    // false and appends nothing.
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
