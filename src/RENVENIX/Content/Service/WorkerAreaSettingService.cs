/*
 * Picks the area settings of one city that apply to a given location, optionally only enabled
 * ones, and copies each into a WorkerAreaSetting with its worker type data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工种开通地区
    /// </summary>
    public class WorkerAreaSettingService : ServiceBase<WorkerAreaSetting>
    {
        /// <summary>
        /// 城市（编码）设置里在该端展示的工种（location：1 C端，2 B端；3 两端都算），
        /// enabledOnly 时只取启用的，按排序号，带工种资料
        /// </summary>
        public List<WorkerAreaSetting> GetAreaByAreaId(string areaId, int location, bool enabledOnly)
        {
            // Location 3 matches any requested location, so asking for 1 keeps settings with 1 or
            // 3; enabledOnly false keeps every status, and areaSettingsCarTypeId is copied into
            // workerTypeId.
            return new AreaSettingsService().GetAreaWorkerSettingsInfo(areaId)
                .Where(s => (s.location == location || s.location == 3) && (!enabledOnly || s.status == 1))
                .Select(s => new WorkerAreaSetting { id = s.id, areaId = s.areaId, workerTypeId = s.areaSettingsCarTypeId, sortId = s.sortId, status = s.status, insertTime = s.insertTime, WorkerTypeData = s.workerTypeData })
                .ToList();
        }
    }
}
