/*
 * One address given when placing or pricing an order, as listed in GetOrderChargeInput.Addresses:
 * its type, name, title and coordinates.
 */
namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 下单地址（Type 为 DTEnum.OrderAddressType）
    /// </summary>
    public class OrderAddress
    {
        public RENVENIX.Common.DTEnum.OrderAddressType Type { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Lat and Lng are decimals, the same type as OrderItem's lat and lng.
        /// </summary>
        public decimal Lat { get; set; }
        public decimal Lng { get; set; }
    }
}
