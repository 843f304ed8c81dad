/*
 * Filters help-coupon records: keywords match a shipper's name or phone, and star/end bound
 * createTime through MoneyFilter.Time.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 助力领券记录
    /// </summary>
    public class HelpDiscountLogService : ServiceBase<HelpDiscountLog>
    {
        /// <summary>
        /// keywords 领券或助力货主的姓名、电话；star/end 时间；gettype 获取方式
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "keywords")
            {
                // The single @0 pattern is reused in both subqueries, so a row matches when either
                // userId or helpUserId is a matching shipper.
                sql.Append("and (userId in (select id from [UserShipper] where name like @0 or tel like @0) or helpUserId in (select id from [UserShipper] where name like @0 or tel like @0))", "%" + value + "%");
                return true;
            }
            return MoneyFilter.Time(sql, key, value, "createTime");
        }
    }
}
