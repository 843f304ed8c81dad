/*
 * Stores a pending PreSendDiscountRecord through the base Insert, which gives an empty Guid key a
 * new value first.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 待审核的发券申请；审核通过后由 UserDiscountService.GainDiscount 发券
    /// </summary>
    public class PreSendDiscountRecordService : ServiceBase<PreSendDiscountRecord>
    {
        public void Add(PreSendDiscountRecord model)
        {
            Insert(model);
        }
    }
}
