/*
 * Filters invoice applications by keyword, recipient city and application time, and sums the
 * amount over the same filters.
 */
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 发票申请
    /// </summary>
    public class InvoiceService : ServiceBase<Invoice>
    {
        /// <summary>
        /// 符合条件的发票金额合计
        /// </summary>
        public decimal GetTotalAmount(Dictionary<string, string> where)
        {
            // Passing Where through MoneyFilter.Apply makes the total use the same filters as the
            // list. A sum over no rows is null, which becomes 0.
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<Invoice>(new Sql("select sum(amount) from [Invoice] where 1=1 "), where, Where)) ?? 0;
        }

        /// <summary>
        /// keywords 抬头、订单号、收件人或电话；city 收件地址所在城市；star/end 申请时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "keywords":
                    sql.Append("and (title like @0 or orderNo like @0 or userName like @0 or userTel like @0)", "%" + value + "%");
                    return true;
                case "city":
                    // City is matched as a substring of the whole address text, not against a
                    // separate column.
                    sql.Append("and userAddress like @0", "%" + value + "%");
                    return true;
            }
            return MoneyFilter.Time(sql, key, value, "createTime");
        }
    }
}
