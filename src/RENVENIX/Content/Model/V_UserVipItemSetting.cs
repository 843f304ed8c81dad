/*
 * One membership privilege item with its name, description, picture id, notes, price, status and
 * creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 会员特权项及其价格、状态（视图）
    /// </summary>
    public class V_UserVipItemSetting
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string describe { get; set; }
        public Guid pictureId { get; set; }
        public string remorks { get; set; }
        public decimal amount { get; set; }
        public int status { get; set; }
        public DateTime createTime { get; set; }
    }
}
