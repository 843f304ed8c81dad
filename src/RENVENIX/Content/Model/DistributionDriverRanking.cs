/*
 * Pairs a city name with its driver count for a ranking list.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市司机数排行
    /// </summary>
    public class DistributionDriverRanking
    {
        public string city { get; set; }
        public int driverCount { get; set; }
    }
}
