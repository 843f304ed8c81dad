/*
 * Pairs a car type code, held as a long, with the number of cars of that type.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 城市内各车型数量
    /// </summary>
    public class DistributionCarCount
    {
        public long carType { get; set; }
        public int numberOfCarTypeCount { get; set; }
    }
}
