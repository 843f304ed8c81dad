/*
 * Reads SendMoneyLog rows per order: a page of orders with their summed amount and latest time,
 * the number of such orders, one order's rows, and one order's total. Orders builds the grouped
 * query that the first two share.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 按订单发放奖励金的记录
    /// </summary>
    public class SendMoneyLogService : ServiceBase<SendMoneyLog>
    {
        /// <summary>
        /// 发过奖励金的订单，每单一行（合计金额、最近发放时间），最近的在前；key 订单号
        /// </summary>
        public List<SendMoneyLog> GetOrderlist(int pageIndex, int pageSize, Dictionary<string, string> where)
        {
            var sql = Orders("select orderNo, sum(amount) amount, max(createTime) createTime", where)
                .Append("order by max(createTime) desc limit @0 offset @1", pageSize, (Math.Max(pageIndex, 1) - 1) * pageSize);
            return Db.Fetch<SendMoneyLog>(sql);
        }

        /// <summary>
        /// 发过奖励金的订单数
        /// </summary>
        public int GetOrderlistCount(int pageIndex, int pageSize, Dictionary<string, string> where)
        {
            // Wrapping the grouped query as a derived table counts orders rather than log rows, so
            // three logs on two orders give 2.
            return Db.ExecuteScalar<int>(new Sql("select count(*) from (").Append(Orders("select orderNo", where)).Append(") t"));
        }

        public List<SendMoneyLog> GetByOrderno(string orderNo, string orderBy)
        {
            // orderBy is appended exactly as written, so it must be a full clause such as "order
            // by createTime desc", or empty.
            return Fetch("select * from [SendMoneyLog] where orderNo=@0 " + orderBy, orderNo);
        }

        /// <summary>
        /// 一个订单已发的奖励金合计
        /// </summary>
        public decimal GetTotalAmountByOrderno(string orderNo)
        {
            // sum returns null when the order has no rows, and that becomes 0.
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [SendMoneyLog] where orderNo=@0", orderNo) ?? 0;
        }

        private Sql Orders(string select, Dictionary<string, string> where)
        {
            // where 1=1 lets the optional filter begin with and.
            var sql = new Sql(select + " from [SendMoneyLog] where 1=1");
            if (where != null && where.ContainsKey("key"))
            {
                sql.Append("and orderNo like @0", "%" + where["key"] + "%");
            }
            return sql.Append("group by orderNo");
        }
    }
}
