/*
 * One row of the console order list. Times, names, amount type, match flag and status are already
 * formatted as strings, while the two amounts stay decimals and CanRefund says whether a refund
 * may be offered.
 */
namespace RENVENIX.Content.ResponseModel
{
    /// <summary>
    /// 后台订单列表行（抖音订单）
    /// </summary>
    public class Console_Order_List
    {
        public string orderNo { get; set; }
        public string shipperTel { get; set; }
        public string areaName { get; set; }
        public string bookTime { get; set; }
        public string createTime { get; set; }
        public string businessName { get; set; }
        public string JobName { get; set; }
        public string startAddress { get; set; }
        public string endAddress { get; set; }
        public string FollowUser { get; set; }
        /// <summary>
        /// initOnePrice and totalAmount are the only numeric fields in the row.
        /// </summary>
        public decimal initOnePrice { get; set; }
        public decimal totalAmount { get; set; }
        public string amountType { get; set; }
        public string IsMatchOrder { get; set; }
        public string status { get; set; }
        public bool CanRefund { get; set; }
    }
}
