/*
 * One withdrawal request with the applicant's name and phone. Worker withdrawals are read into
 * this same shape, so its columns must fit both request tables.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 司机提现申请与司机姓名、电话（视图；工人提现也读成此形）
    /// </summary>
    public class V_Withdraw
    {
        public Guid id { get; set; }
        public Guid userId { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        /// <summary>
        /// amount is the requested sum; totalBalance, onAmount and offAmount are the wallet figures
        /// stored with the request.
        /// </summary>
        public decimal amount { get; set; }
        public decimal totalBalance { get; set; }
        public decimal onAmount { get; set; }
        public decimal offAmount { get; set; }
        public string bankName { get; set; }
        public string bankNo { get; set; }
        public string bankUser { get; set; }
        public int applyStatus { get; set; }
        public int dealStatus { get; set; }
        public DateTime? dealTime { get; set; }
        public string remark { get; set; }
        public DateTime createTime { get; set; }
    }
}
