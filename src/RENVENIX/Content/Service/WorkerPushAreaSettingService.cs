/*
 * Finds whether a worker type is open in a city, given the city's area code, returning the setting
 * row or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市已开通的工种
    /// </summary>
    public class WorkerPushAreaSettingService : ServiceBase<WorkerAreaSetting>
    {
        /// <summary>
        /// 工种在城市（编码）里的开通记录，没有为 null
        /// </summary>
        public WorkerAreaSetting GetModelByCarIdAndCity(Guid workerTypeId, string city)
        {
            return FirstOrDefault("select * from [WorkerAreaSetting] where workerTypeId=@0 and areaId=@1", workerTypeId, city);
        }
    }
}
