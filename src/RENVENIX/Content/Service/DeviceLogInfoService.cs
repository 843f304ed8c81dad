/*
 * Pages device log rows through the base class and hands only the star and end keys to a shared
 * date-range helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DeviceLogInfoService : ServiceBase<DeviceLogInfo>
    {
        /// <summary>
        /// 设备日志：用户、问题等级按相等，star/end 为上报时间段
        /// </summary>
        public Repository.Page<DeviceLogInfo> GetDeviceLogInfoList(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            return Page(page, size, where, orderBy);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            // The && short-circuits: any other key returns false without calling UserWhere.Common
            // and leaves sql unchanged.
            return (key == "star" || key == "end") && UserWhere.Common(sql, "[DeviceLogInfo]", key, value);
        }
    }
}
