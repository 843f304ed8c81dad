/*
 * Holds per-city settings for area dealers: the default delivery range, the deposit, operator
 * contacts and an enable flag.
 */
using System;

namespace RENVENIX.Content.Model.AreaMonitor
{
    /// <summary>
    /// 区域经销商（班长）城市配置
    /// </summary>
    public class AreaMonitor_Config
    {
        public int Id { get; set; }
        public string City { get; set; }
        /// <summary>
        /// 默认配送范围（公里）
        /// </summary>
        public decimal DefaultRange { get; set; }
        public decimal Deposit { get; set; }
        public string OperationMobile { get; set; }
        public string OperationQrUrl { get; set; }
        public bool IsEnable { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
