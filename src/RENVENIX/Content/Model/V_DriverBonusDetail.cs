/*
 * One row of the driver reward detail view: who earned it, the order number, the amount, the
 * reward kind in type, and when it was created.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机奖励明细（视图）：type 1 订单奖励（DriverBonus）2 车贴奖励（DriverAwardRecord）
    /// </summary>
    public class V_DriverBonusDetail
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string orderNo { get; set; }
        public decimal amount { get; set; }
        public int type { get; set; }
        public DateTime createTime { get; set; }
    }
}
