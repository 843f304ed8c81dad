/*
 * A configurable entry used by orders, holding a text value, the user type it applies to, a sort
 * order, a flag, areas, a status, a star count, a decimal score and a reason type.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单常规项：type 1 取消原因 2 评价项
    /// </summary>
    public class OrderDictionary
    {
        public Guid id { get; set; }
        /// <summary>
        /// uniqId is a second Guid next to id; OrderInfoAnalysis.dictionaryId points to one of the
        /// two, and this class does not say which.
        /// </summary>
        public Guid uniqId { get; set; }
        public int type { get; set; }
        public string value { get; set; }
        public int userType { get; set; }
        public int sortId { get; set; }
        public string flag { get; set; }
        public string areas { get; set; }
        public int status { get; set; }
        public int star { get; set; }
        public decimal correspSouce { get; set; }
        public int reasonType { get; set; }
        public DateTime createTime { get; set; }
    }
}
