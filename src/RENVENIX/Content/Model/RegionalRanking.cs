/*
 * Result row that pairs a city name with its order count.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市订单数排行
    /// </summary>
    public class RegionalRanking
    {
        public string areaName { get; set; }
        public int orderCount { get; set; }
    }
}
