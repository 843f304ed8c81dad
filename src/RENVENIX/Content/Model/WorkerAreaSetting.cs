/*
 * Enables one worker type in one city, with a sort position and status; WorkerTypeData can carry
 * the linked worker type record.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工种开通地区（areaId 为城市编码）
    /// </summary>
    public class WorkerAreaSetting
    {
        public Guid id { get; set; }
        public string areaId { get; set; }
        public Guid workerTypeId { get; set; }
        /// <summary>
        /// sortId orders the worker types within a city.
        /// </summary>
        public int sortId { get; set; }
        public int status { get; set; }
        public DateTime insertTime { get; set; }
        public WorkerTypeDictionary WorkerTypeData { get; set; }
    }
}
