/*
 * One invoice request tied to an order: buyer title and tax code, type, content, category, amount,
 * the contact's name, phone and address, then status, remarks, the handler and the handling time.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 发票申请；status 1 待处理、2 已处理
    /// </summary>
    public class Invoice
    {
        public Guid id { get; set; }
        /// <summary>申请发票的用户（处理后给他发消息）</summary>
        public Guid userId { get; set; }
        public string orderNo { get; set; }
        public string title { get; set; }
        public string taxCode { get; set; }
        public int type { get; set; }
        public string content { get; set; }
        public string category { get; set; }
        /// <summary>
        /// amount is its own decimal, and nothing here ties it to the order's totalAmount.
        /// </summary>
        public decimal amount { get; set; }
        public string userName { get; set; }
        public string userTel { get; set; }
        public string userAddress { get; set; }
        public int status { get; set; }
        public string remark { get; set; }
        /// <summary>
        /// operatorUser is a string, while Manager.id is an int.
        /// </summary>
        public string operatorUser { get; set; }
        public DateTime createTime { get; set; }
        /// <summary>
        /// dealTime is nullable and stays null until set, which fits a request still at status 1.
        /// </summary>
        public DateTime? dealTime { get; set; }
    }
}
