/*
 * A record of a rule breach on an order: the user, the phone number, the content, whether and how
 * it was handled, and the handling and creation times.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单违规记录（绕开隐私号私下联系等）
    /// </summary>
    public class OrderViolationLog
    {
        public int Id { get; set; }
        public string OrderNo { get; set; }
        public string UserId { get; set; }
        public string Mobile { get; set; }
        public string Content { get; set; }
        public bool IsHandle { get; set; }
        public string HandleResult { get; set; }
        /// <summary>
        /// HandleTime is nullable and stays null until set, which fits a row with IsHandle false.
        /// </summary>
        public DateTime? HandleTime { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
