/*
 * Describes one shipper account: login data, a sex code, city and area, push device id, a lock
 * flag with its reason, registration channel and terminal, an inviter link, the chosen exclusive
 * driver and worker, the balance and the creation time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 货主（C 端用户）
    /// </summary>
    public class UserShipper
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public string pwd { get; set; }
        public string salt { get; set; }
        public int sex { get; set; }
        public string city { get; set; }
        /// <summary>所在地区（userdiscount_list 的导出写它）</summary>
        public string areaName { get; set; }
        public string mobileId { get; set; }
        public bool isLock { get; set; }
        public string lockRemark { get; set; }
        /// <summary>注册渠道</summary>
        public string channel { get; set; }
        /// <summary>注册终端：2 安卓 3 iOS</summary>
        public int terminalType { get; set; }
        /// <summary>邀请人（UserInviter.id）</summary>
        public string inviterId { get; set; }
        /// <summary>专属司机、专属工人</summary>
        public Guid SpecialBusinessId { get; set; }
        /// <summary>
        /// Both exclusive ids are non-nullable Guids, so "none" reads as Guid.Empty.
        /// </summary>
        public Guid SpecialWorkerId { get; set; }
        public decimal totalBalance { get; set; }
        public DateTime createTime { get; set; }
    }
}
