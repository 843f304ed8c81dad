/*
 * 0 is also the default of an unset int or enum field, so a new request reads as not yet reviewed.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 发券申请的审核状态
    /// </summary>
    public enum DiscountRecordStatus
    {
        未审核 = 0,
        审核通过 = 1,
        审核拒绝 = 2
    }
}
