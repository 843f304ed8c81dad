/*
 * Records one user's device: the system type and version and the app version. userid is held as a
 * string rather than a Guid.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 用户设备
    /// </summary>
    public class Device
    {
        public Guid id { get; set; }
        public string userid { get; set; }
        public string DevicesSysType { get; set; }
        public string DevicesSysVersion { get; set; }
        public string AppVersion { get; set; }
        public string Flag { get; set; }
    }
}
