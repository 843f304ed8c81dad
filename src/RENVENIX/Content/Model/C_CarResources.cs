/*
 * One attachment of the vehicle archive; only its storage path and creation time are kept.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 车辆档案的附件（图片、pdf），path 为对象存储路径
    /// </summary>
    public class C_CarResources
    {
        public Guid id { get; set; }
        public string path { get; set; }
        public DateTime createTime { get; set; }
    }
}
