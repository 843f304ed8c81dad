/*
 * Records that an order, found by orderNo, used one OrderDictionary entry, with the entry's type
 * copied onto the row and the time it was inserted.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 订单取消原因/评价项的选用记录：type 同 OrderDictionary.type
    /// </summary>
    public class OrderInfoAnalysis
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        /// <summary>
        /// dictionaryId holds the Guid of an OrderDictionary entry, which has both an id and a
        /// uniqId.
        /// </summary>
        public Guid dictionaryId { get; set; }
        public int type { get; set; }
        public DateTime insertTime { get; set; }
    }
}
