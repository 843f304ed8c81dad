/*
 * Describes one driver membership package: the name, price and discount amount, a status, a unique
 * code id, recommend and order type codes, an intro picture, its length in days and a remark.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机会员套餐
    /// </summary>
    public class UserVIPGroupSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public decimal amount { get; set; }
        public decimal discountAmount { get; set; }
        public int status { get; set; }
        public string uniqCodeId { get; set; }
        public int recommendType { get; set; }
        public int orderTypes { get; set; }
        public string introPic { get; set; }
        public int serviceDay { get; set; }
        public string remorks { get; set; }
        public DateTime createTime { get; set; }
    }
}
