/*
 * One map point: a coordinate pair and the number of orders at it.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 可视化地图点：地址坐标及单数
    /// </summary>
    public class VisualMapDriverPoint
    {
        public decimal lng { get; set; }
        public decimal lat { get; set; }
        public int count { get; set; }
    }
}
