/*
 * Counts and pages the finished, non-cancelled orders of shippers referred by one endorser, and
 * pages the V_EndorserOrder view across all endorsers with search filters. FinishedStatus is the
 * shared definition of a finished order and is also used by EndorserCorrelationService.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 代言人推荐用户（货主）的订单
    /// </summary>
    public class EndorserOrderCorrelationService : ServiceBase<V_EndorserOrder>
    {
        /// <summary>
        /// 完成的订单状态（另须未取消）
        /// </summary>
        internal static readonly int[] FinishedStatus = { (int)OrderStatus.Paid, (int)OrderStatus.OrderSetover, (int)OrderStatus.Wpaid, (int)OrderStatus.Wordersetover };

        private const string EndorserOrders = "from [Order] o where o.shipperId in (select userId from EndorserCorrelation where endorserId=@0) and o.status in (@1) and o.cancelStatus=0";

        public int GetUserFinishedCountByEndorserId(string endorserId)
        {
            return Db.ExecuteScalar<int>("select count(*) " + EndorserOrders, endorserId, FinishedStatus);
        }

        public Repository.Page<Order> GetUserFinishedOrderListByEndorserId(string endorserId, int pageIndex, int pageSize)
        {
            // The page index is passed through without clamping.
            return ToPage(Db.Page<Order>(pageIndex, pageSize, "select o.* " + EndorserOrders + " order by o.createTime desc", endorserId, FinishedStatus));
        }

        /// <summary>
        /// 全部代言人推荐用户的完成订单
        /// </summary>
        public Repository.Page<V_EndorserOrder> GetUserFinishedOrderList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // The caller's dictionary is copied before "finished" is set, so it is not modified.
            // Any "finished" value already in it is replaced by "1".
            return Page(pageIndex, pageSize, new Dictionary<string, string>(where) { ["finished"] = "1" }, orderBy);
        }

        /// <summary>
        /// name 代言人姓名电话、订单号或客户；carType 车型编码；city 城市名；star/end 为“时间列,日期”
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "finished":
                    // NPoco expands the status array into the in list, so this matches the same
                    // finished orders as EndorserOrders.
                    sql.Append("and status in (@0) and cancelStatus=0", FinishedStatus);
                    return true;
                case "name":
                    sql.Append("and (name like @0 or tel like @0 or orderNo like @0 or yhName like @0)", "%" + value + "%");
                    return true;
                case "carType":
                    sql.Append("and grType=@0", value);
                    return true;
                case "city":
                    sql.Append("and areaName like @0", "%" + value + "%");
                    return true;
                case "star":
                case "end":
                    // The value has the form "column,date". For example, key star with
                    // "createTime,<date>" appends "and [createTime]>=@0", and end does the same
                    // with "<". A value without a comma throws IndexOutOfRangeException.
                    string[] range = value.Split(',');
                    sql.Append("and [" + range[0] + "]" + (key == "star" ? ">=" : "<") + "@0", DateTime.Parse(range[1]));
                    return true;
            }
            return false;
        }
    }
}
