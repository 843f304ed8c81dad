/*
 * Each row records one shipper recommended by one endorser, and when, with endorserId matching an
 * Endorser id.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人推荐的用户（货主）
    /// </summary>
    public class EndorserCorrelation
    {
        public Guid id { get; set; }
        public Guid endorserId { get; set; }
        /// <summary>UserShipper.id</summary>
        public Guid userId { get; set; }
        public DateTime createTime { get; set; }
    }
}
