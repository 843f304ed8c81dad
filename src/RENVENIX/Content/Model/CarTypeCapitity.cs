/*
 * Describes a car type's load and size, keyed by the int car type code.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车型载重容量说明
    /// </summary>
    public class CarTypeCapitity
    {
        public Guid id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 车型编码
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// capacity, length, size and height are strings, so they are stored as text and cannot be
        /// compared as numbers without parsing.
        /// </summary>
        public string capacity { get; set; }
        public string length { get; set; }
        public string size { get; set; }
        public string height { get; set; }
        public string content { get; set; }
        public string lengthlist { get; set; }
        public string remorks2 { get; set; }
        public int status { get; set; }
        public int CanServicesMinPeopleCount { get; set; }
        public DateTime insertTime { get; set; }
    }
}
