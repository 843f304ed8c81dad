/*
 * Holds two totals, an int count and a decimal sum, with no record of the range they came from.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 时间段内完成订单数及金额
    /// </summary>
    public class OrderBasicData
    {
        public int totalFinishOrderCount { get; set; }
        public decimal totalOrderAmount { get; set; }
    }
}
