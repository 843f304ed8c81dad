/*
 * Links one membership package to one city and one worker type. A package that applies in several
 * places needs one row for each pair.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人会员套餐适用的城市与工种
    /// </summary>
    public class WorkerVIPGroupSettingCorrelation
    {
        public Guid id { get; set; }
        public Guid userVIPGroupSettingId { get; set; }
        public string areaId { get; set; }
        public Guid workerTypeId { get; set; }
        public string remorks { get; set; }
    }
}
