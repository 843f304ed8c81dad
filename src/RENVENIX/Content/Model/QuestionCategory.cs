/*
 * Plain record with a Guid key, a name and a remark text for one order-problem category.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单问题类型
    /// </summary>
    public class QuestionCategory
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string remorks { get; set; }
    }
}
