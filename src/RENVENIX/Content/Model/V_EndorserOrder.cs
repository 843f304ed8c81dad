/*
 * Maps rows of a view that joins orders with the endorser who referred the ordering customer. Each
 * row carries the order's number, state, city, customer, driver, addresses and times together with
 * the endorser's id, name and phone. The properties are plain read targets, and the nullable times
 * stay null wherever the view holds no value.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 代言人推荐用户的订单及代言人姓名、电话（视图：Order、EndorserCorrelation、Endorser）
    /// </summary>
    public class V_EndorserOrder
    {
        public Guid id { get; set; }
        public string orderNo { get; set; }
        public int status { get; set; }
        public int cancelStatus { get; set; }
        public int TerminalType { get; set; }
        public string areaName { get; set; }
        /// <summary>客户</summary>
        public string yhName { get; set; }
        /// <summary>司机</summary>
        public string grName { get; set; }
        /// <summary>车型编码</summary>
        public int grType { get; set; }
        public string startAddress { get; set; }
        public string stopAddress { get; set; }
        public string endAddress { get; set; }
        public DateTime createTime { get; set; }
        public DateTime? bookTime { get; set; }
        public DateTime? finishTime { get; set; }
        public Guid endorserId { get; set; }
        /// <summary>代言人</summary>
        public string name { get; set; }
        public string tel { get; set; }
    }
}
