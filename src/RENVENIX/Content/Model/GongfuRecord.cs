/*
 * One work-clothes request: who asked (BusinessId and UserType), the receiver's name, phone and
 * address, the size, the count, remarks and the time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工服申请；OrderNo 为 "2" 表示已处理
    /// </summary>
    public class GongfuRecord
    {
        public Guid id { get; set; }
        public Guid BusinessId { get; set; }
        public int UserType { get; set; }
        public string ReceiveName { get; set; }
        public string ReceiveTel { get; set; }
        public string DetailAddr { get; set; }
        public string DressSize { get; set; }
        public int count { get; set; }
        /// <summary>
        /// Because OrderNo is a string used as a marker, the check against "2" has to be a string
        /// comparison, not a numeric one.
        /// </summary>
        public string OrderNo { get; set; }
        public string Remark { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
