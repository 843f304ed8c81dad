/*
 * Records one handling step for an order problem: the manager who acted, a status code with its
 * message, a remark, and when.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单问题处理过程
    /// </summary>
    public class QuestionProcessFlow
    {
        public Guid id { get; set; }
        public Guid questionId { get; set; }
        public string managerId { get; set; }
        public int status { get; set; }
        public string statusMsg { get; set; }
        public string remorks { get; set; }
        public DateTime updateTime { get; set; }
    }
}
