/*
 * Checks event titles for duplicates and pages events with an optional type filter and a default
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 官方活动
    /// </summary>
    public class OfficialEventsSettingService : ServiceBase<OfficialEventsSetting>
    {
        public bool IsRepeatTitle(string title)
        {
            return Db.ExecuteScalar<int>("select count(*) from [OfficialEventsSetting] where title=@0", title) > 0;
        }

        /// <summary>
        /// type 大于 0 时只取该类型的活动；默认按排序号倒序
        /// </summary>
        public Page<OfficialEventsSetting> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy, int type)
        {
            // Copying the conditions keeps the added 'type' out of the caller's dictionary; a null
            // where becomes empty.
            var filter = new Dictionary<string, string>(where ?? new Dictionary<string, string>());
            if (type > 0)
            {
                filter["type"] = type.ToString();
            }
            // Without orderBy, higher sorted values come first and ties go to the newest
            // createTime.
            return Page(pageIndex, pageSize, filter, string.IsNullOrEmpty(orderBy) ? "order by sorted desc, createTime desc" : orderBy);
        }
    }
}
