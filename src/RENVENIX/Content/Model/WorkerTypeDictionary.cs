/*
 * One worker type: its code, name, status, pictures and descriptions, plus, for types that can be
 * chosen as a service item, the smallest, largest and default number of workers.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工种字典；remorks 不为空的是基础工种
    /// </summary>
    public class WorkerTypeDictionary
    {
        public Guid id { get; set; }
        public int code { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Whether remorks is filled decides whether this is a base type.
        /// </summary>
        public string remorks { get; set; }
        public string remorks2 { get; set; }
        /// <summary>
        /// 1 启用
        /// </summary>
        public int status { get; set; }
        public string picture { get; set; }
        public string picture1 { get; set; }
        public string picture2 { get; set; }
        public string content { get; set; }
        public string serverDesc { get; set; }
        /// <summary>
        /// 1 可选服务项
        /// </summary>
        public int isCanServicesItem { get; set; }
        /// <summary>
        /// These three counts go with isCanServicesItem. For example 1, 5 and 2 describe a choice
        /// of 1 to 5 workers with 2 preset.
        /// </summary>
        public int CanServicesMinPeopleCount { get; set; }
        public int CanServicesMaxPeopleCount { get; set; }
        public int CanServicesDefaultPeopleCount { get; set; }
        public DateTime insertTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
