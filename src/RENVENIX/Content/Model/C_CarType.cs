/*
 * One car type of the vehicle archive, pairing an int typeCode with a display name.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车辆档案的车型
    /// </summary>
    public class C_CarType
    {
        public Guid id { get; set; }
        public int typeCode { get; set; }
        public string typeName { get; set; }
    }
}
