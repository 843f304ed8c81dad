/*
 * Driver work settings use the base paging but default to newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    public class DriverWorkSettingService : ServiceBase<DriverWorkSetting>
    {
        /// <summary>
        /// 未给排序时新的在前
        /// </summary>
        public override Page<DriverWorkSetting> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // A null or empty orderBy is replaced by createTime desc; any other order clause is
            // passed through unchanged.
            return base.Page(pageIndex, pageSize, where, string.IsNullOrEmpty(orderBy) ? " order by createTime desc" : orderBy);
        }
    }
}
