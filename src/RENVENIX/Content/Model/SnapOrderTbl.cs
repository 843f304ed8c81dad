/*
 * Records one grab of an order by a user, with the order type and the grabber's coordinates and
 * distance at that moment.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 抢单记录：userId 为司机或工人
    /// </summary>
    public class SnapOrderTbl
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public string userId { get; set; }
        public int OrderTypes { get; set; }
        public decimal lng { get; set; }
        public decimal lat { get; set; }
        public decimal distance { get; set; }
        public DateTime createTime { get; set; }
    }
}
