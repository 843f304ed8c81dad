/*
 * One aggregated point with no id, holding decimal coordinates and an int count.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 热力图点：订单出发地坐标及单数
    /// </summary>
    public class OrderGps
    {
        public decimal lng { get; set; }
        public decimal lat { get; set; }
        public int count { get; set; }
    }
}
