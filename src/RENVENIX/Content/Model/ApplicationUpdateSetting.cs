/*
 * Describes one app update release: texts shown to users, the target platform and update code,
 * whether the update is forced, planned and actual update times, and a status.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 应用更新发布
    /// </summary>
    public class ApplicationUpdateSetting
    {
        public Guid id { get; set; }
        public string title { get; set; }
        public string subtitle { get; set; }
        public string appDesc { get; set; }
        public string applyNote { get; set; }
        public string apUpdateTargetPlatform { get; set; }
        public bool isForceUpdate { get; set; }
        public string apUpdateCode { get; set; }
        public DateTime? apPreUpdateTime { get; set; }
        public DateTime? apUpdateTime { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? updateTime { get; set; }
    }
}
