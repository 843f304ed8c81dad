/*
 * Pairs an hour of the day with its order count for per-hour statistics.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 一天各时段（hour 0-23）的订单数
    /// </summary>
    public class DifferentTimePeriods
    {
        public int hour { get; set; }
        public int orderCount { get; set; }
    }
}
