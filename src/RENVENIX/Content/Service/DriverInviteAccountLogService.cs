/*
 * Handles the invite account log: amount totals by type or by review status, a paged listing with
 * star/end date filters, and approval that updates a loaded record in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverInviteAccountLogService : ServiceBase<DriverInviteAccountLog>
    {
        /// <summary>
        /// 某类型（0 提现 1 推荐奖励 2 首单奖励）的金额合计
        /// </summary>
        public decimal GetTotalAmount(int type)
        {
            // coalesce makes the sum 0 when no row has that type.
            return Db.ExecuteScalar<decimal>("select coalesce(sum(amount),0) from [DriverInviteAccountLog] where type=@0", type);
        }

        /// <summary>
        /// 某审核状态的金额合计
        /// </summary>
        public decimal GetTotalAmountIn(int applyStatus)
        {
            return Db.ExecuteScalar<decimal>("select coalesce(sum(amount),0) from [DriverInviteAccountLog] where applyStatus=@0", applyStatus);
        }

        /// <summary>
        /// 流水列表：userId、star、end（createTime）
        /// </summary>
        public Repository.Page<DriverInviteAccountLog> GetListByStatus(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 审核：审核状态、转账状态、说明；money 为数字时改为金额
        /// </summary>
        public void DoWithdraw(Guid id, int applyStatus, int dealStatus, string reason, string money)
        {
            // The row is loaded, changed and saved whole. dealTime is set to the server's current
            // time on every call.
            var model = GetModel(id);
            model.applyStatus = applyStatus;
            model.dealStatus = dealStatus;
            model.reason = reason;
            model.dealTime = DateTime.Now;
            decimal amount;
            // Text that does not parse as a decimal leaves amount unchanged.
            if (decimal.TryParse(money, out amount))
            {
                model.amount = amount;
            }
            Update(model);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "star":
                    // Convert.ToDateTime throws on unparsable text. star is inclusive and end
                    // exclusive.
                    sql.Append("and createTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
