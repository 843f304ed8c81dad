/*
 * Holds one log entry sent from the app, with free text in content and the user, system type and
 * app version it came from. userid is a string.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// App 上报的设备日志；leavel 为问题等级
    /// </summary>
    public class DeviceLogInfo
    {
        public Guid id { get; set; }
        public string userid { get; set; }
        public int leavel { get; set; }
        public string DevicesSysType { get; set; }
        public string AppVersion { get; set; }
        public string content { get; set; }
        public DateTime createTime { get; set; }
    }
}
