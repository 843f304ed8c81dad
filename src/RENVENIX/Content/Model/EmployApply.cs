/*
 * Records one worker's application to a hiring order, matched by orderNo, with the worker's name
 * and phone copied in.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 工人对招工单的报名
    /// </summary>
    public class EmployApply
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public Guid workerId { get; set; }
        public string workerName { get; set; }
        public string workerTel { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
