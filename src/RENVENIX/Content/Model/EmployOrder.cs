/*
 * Holds one hiring order posted by a shipper in a city for a worker type. It carries the pay,
 * labels, address and coordinates, plus counters for views and applications.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 招工单：status 0 随时下架 1 长期有效
    /// </summary>
    public class EmployOrder
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string title { get; set; }
        public string city { get; set; }
        public Guid shipperId { get; set; }
        public string shipperName { get; set; }
        public string shipperTel { get; set; }
        /// <summary>
        /// workerType is an int code, workerTypeId a Guid and workerTypeName copied text; the three
        /// sit side by side, and nothing here keeps them in step.
        /// </summary>
        public int workerType { get; set; }
        public Guid workerTypeId { get; set; }
        public string workerTypeName { get; set; }
        public int employType { get; set; }
        public string recruitType { get; set; }
        public string recruitTime { get; set; }
        public string unitName { get; set; }
        public decimal salary { get; set; }
        public string labels { get; set; }
        public string addressTitle { get; set; }
        public string detailAddress { get; set; }
        public decimal lng { get; set; }
        public decimal lat { get; set; }
        public int browseCount { get; set; }
        public int applyCount { get; set; }
        public int terminalType { get; set; }
        public string remark { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// endTime and finishTime are non-nullable, so an order that is still open holds the
        /// DateTime default there.
        /// </summary>
        public DateTime endTime { get; set; }
        public DateTime finishTime { get; set; }
    }
}
