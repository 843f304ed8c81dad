/*
 * Handles virtual number call logs and order violation records. Call logs are read per order or
 * searched through the base Page with the keys Where understands. ViolationList builds its own
 * query from optional filters and returns one page plus the total through an out parameter, and
 * ChangeViolation marks one record handled.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 阿里云隐私号：通话记录与违规记录
    /// </summary>
    public class VirtualMobileALiService : ServiceBase<VirtualMobileCallLog>
    {
        public List<VirtualMobileCallLog> GetCallLog(string orderNo)
        {
            // Calls of one order in time order, oldest first.
            return Fetch("select * from VirtualMobileCallLog where orderNo=@0 order by createTime", orderNo);
        }

        public Repository.Page<VirtualMobileCallLog> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// tel 任一方号码，employType 招工单的用工类型，star/end 通话时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "tel":
                    // Exact match on any of the three numbers, not a substring.
                    sql.Append("and (phoneNo=@0 or peerNo=@0 or secretNo=@0)", value);
                    return true;
                case "employType":
                    // int.Parse throws on non-numeric text; the subquery keeps calls whose order
                    // has that employ type.
                    sql.Append("and orderNo in (select orderNo from EmployOrder where employType=@0)", int.Parse(value));
                    return true;
                case "star":
                    // star is inclusive and end exclusive, so together they form a half-open
                    // range.
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
                // These keys are consumed without adding a condition.
                case "timeOutDate":
                case "discountId":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 违规记录：关键字为订单号或手机号，handleStatus true/false，orderCancelStatus 订单取消状态
        /// </summary>
        public List<OrderViolationLog> ViolationList(int pageIndex, int pageSize, string kwd, string handleStatus, string orderCancelStatus, out int count)
        {
            // The left join keeps violations with no matching order, and 1=1 lets each optional
            // filter start with and.
            var sql = new Sql("select v.* from OrderViolationLog v left join [Order] o on o.orderNo=v.OrderNo where 1=1");
            if (!string.IsNullOrWhiteSpace(kwd))
            {
                sql.Append("and (v.OrderNo=@0 or v.Mobile=@0)", kwd);
            }
            if (!string.IsNullOrWhiteSpace(handleStatus))
            {
                // "1" or "true" in any case means handled; any other non-blank text, such as "0",
                // means not handled.
                sql.Append("and v.IsHandle=@0", handleStatus == "1" || handleStatus.ToLower() == "true");
            }
            if (!string.IsNullOrWhiteSpace(orderCancelStatus))
            {
                // Comparing o.cancelStatus drops rows whose order is missing, since their joined
                // columns are null; int.Parse throws on non-numeric text.
                sql.Append("and o.cancelStatus=@0", int.Parse(orderCancelStatus));
            }
            // Page numbers below 1 become 1, and the order clause is appended after all filters.
            var page = Db.Page<OrderViolationLog>(Math.Max(pageIndex, 1), pageSize, sql.Append("order by v.CreateTime desc"));
            count = (int)page.TotalItems;
            return page.Items;
        }

        /// <summary>
        /// 消除违规记录
        /// </summary>
        public bool ChangeViolation(string id, string remark)
        {
            // True when a row was updated, false when no record has that id; HandleTime takes the
            // database clock.
            return Execute("update OrderViolationLog set IsHandle=1, HandleResult=@1, HandleTime=getdate() where Id=@0", id, remark) > 0;
        }
    }
}
