/*
 * One purchase of a work-clothes item: the buyer and shipping details, the item, size and count,
 * the amount, the payment state and time, and a review status. It keeps both ClothesId and
 * ClothesName, so the name is stored on the order itself.
 */
using System;

namespace RENVENIX.Content.Model.Ext
{
    /// <summary>
    /// 工服购买单：PayStatus 1 已支付；CheckStatus 0 待审核 1 通过 2 驳回
    /// </summary>
    public class WorkClothesOrder
    {
        public int Id { get; set; }
        public string OrderNo { get; set; }
        /// <summary>
        /// UserId is a string, unlike the Guid user ids in several other models here, so comparing
        /// it with them needs a conversion.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 购买人类型（与支付流水的 cartypeIds 相同，3 为工人）
        /// </summary>
        public int UserType { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
        public int ClothesId { get; set; }
        public string ClothesName { get; set; }
        public string Sku { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Amount is stored on its own, and nothing here checks it against the item price times
        /// Count.
        /// </summary>
        public decimal Amount { get; set; }
        public string TransactionNo { get; set; }
        public int PayStatus { get; set; }
        /// <summary>
        /// PayTime stays null until it is set, which fits an order whose PayStatus is not yet 1.
        /// </summary>
        public DateTime? PayTime { get; set; }
        public int CheckStatus { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
