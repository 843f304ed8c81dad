/*
 * The input for pricing an order: the city, the car type, the NeedManual flag, and the lists of
 * addresses and service items.
 */
using System.Collections.Generic;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 计价参数（CarType 为 DTEnum.CarType）
    /// </summary>
    public class GetOrderChargeInput
    {
        public string City { get; set; }
        public RENVENIX.Common.DTEnum.CarType CarType { get; set; }
        public int NeedManual { get; set; }
        /// <summary>
        /// Addresses and Packages stay null unless the caller sets them, so readers must handle a
        /// null list as well as an empty one.
        /// </summary>
        public List<OrderAddress> Addresses { get; set; }
        public List<OrderPackageInput> Packages { get; set; }
    }
}
