/*
 * The id and count of one service item, as sent when ordering or pricing.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 下单服务项
    /// </summary>
    public class OrderPackageInput
    {
        public Guid Id { get; set; }
        public int Count { get; set; }
    }
}
