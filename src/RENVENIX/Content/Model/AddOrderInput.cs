/*
 * Extends GetOrderChargeInput, so a vehicle order carries every field of that input plus the
 * terminal, booking kind, booking time and remarks.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机（车辆）下单参数（BookType 为 DTEnum.BookType）
    /// </summary>
    public class AddOrderInput : GetOrderChargeInput
    {
        public int TerminalType { get; set; }
        public RENVENIX.Common.DTEnum.BookType BookType { get; set; }
        public DateTime BookTime { get; set; }
        public string Remarks { get; set; }
    }
}
