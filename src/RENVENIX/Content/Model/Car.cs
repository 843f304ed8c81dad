/*
 * One special vehicle entry with a name, phone number and logo.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 特殊车辆
    /// </summary>
    public class Car
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string logo { get; set; }
    }
}
