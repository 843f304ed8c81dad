/*
 * Computes money totals and lists account log rows for the console reports. Every total goes
 * through Sum, which sets the column expression, a type condition and a user-type filter, then
 * passes the caller's where dictionary and this class's Where to MoneyFilter.Apply. Where handles
 * the keys that belong to account logs and passes any other key to the shared user and time
 * filters, so one dictionary drives every total.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 账户流水
    /// </summary>
    public class AccountLogService : ServiceBase<AccountLog>
    {
        /// <summary>
        /// 佣金合计（userType 见 Sum）
        /// </summary>
        public decimal GetTotalBrokeage(Dictionary<string, string> where, int userType)
        {
            return Sum("sum(brokerage)", "", where, userType);
        }

        /// <summary>
        /// 提现合计（type 3）
        /// </summary>
        public decimal GetTotalWithdraw(Dictionary<string, string> where, int userType)
        {
            return Sum("sum(amount)", "and type=3 ", where, userType);
        }

        /// <summary>
        /// 实际收入合计（线上、线下收入，type 1、2）
        /// </summary>
        public decimal GetTotalAmount(Dictionary<string, string> where, int userType)
        {
            return Sum("sum(amount)", "and type in (1,2) ", where, userType);
        }

        /// <summary>
        /// 司机所得：收入减佣金
        /// </summary>
        public decimal GetDriverAmount(Dictionary<string, string> where)
        {
            // With -1, Sum writes userType<>@0 with @0 = 1, so every user type except 1 is
            // counted.
            return Sum("sum(amount-brokerage)", "and type in (1,2) ", where, -1);
        }

        /// <summary>
        /// 流水所属订单的优惠金额合计
        /// </summary>
        public decimal GetTotalDiscountAmount(Dictionary<string, string> where)
        {
            // The filters are added while the subquery's bracket is still open, and only then is
            // it closed, so they limit the AccountLog rows. Because of IN, an order with several
            // log rows is counted once.
            var sql = MoneyFilter.Apply<AccountLog>(new Sql("select sum(discountAmount) from [Order] where orderNo in (select orderNo from [AccountLog] where orderNo<>'' "), where, Where).Append(")");
            // A sum over no rows gives NULL, which becomes 0.
            return Db.ExecuteScalar<decimal?>(sql) ?? 0;
        }

        /// <summary>
        /// 时段内（end 不含）的流水
        /// </summary>
        public List<AccountLog> GetAccountLog(string star, string end)
        {
            // Both bounds go through DateTime.Parse, so a malformed string throws FormatException.
            return Db.Fetch<AccountLog>("select * from [AccountLog] where createTime>=@0 and createTime<@1", DateTime.Parse(star), DateTime.Parse(end));
        }

        public AccountLog GetAccountLogByOrderno(string orderNo)
        {
            // Gives the earliest log row for the order, or null when there is none.
            return Db.FirstOrDefault<AccountLog>("select * from [AccountLog] where orderNo=@0 order by createTime limit 1", orderNo);
        }

        /// <summary>
        /// key 订单号或姓名；star/end 时间；carType/cartype 司机车型编码；city 司机城市；mycity 管理员的区域
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // Keys are matched without regard to case.
            switch (key.ToLower())
            {
                case "key":
                    sql.Append("and (orderNo like @0 or parentName like @0 or fromName like @0)", "%" + value + "%");
                    return true;
                case "city":
                    sql.Append("and userId in (select id from [UserBusiness] where city like @0)", "%" + value + "%");
                    return true;
                case "name":
                    // 工人提现列表按工人姓名算工人（userType 3）的合计：司机、工人都查
                    sql.Append("and (userId in (select id from [UserBusiness] where name like @0 or tel like @0) or userId in (select id from [UserWorker] where name like @0 or tel like @0))", "%" + value + "%");
                    return true;
            }
            // MoneyFilter.User is tried first, and MoneyFilter.Time only when User returns false.
            // A false result here means no filter took the key.
            return MoneyFilter.User(sql, key, value, "UserBusiness") || MoneyFilter.Time(sql, key, value, "createTime");
        }

        /// <summary>
        /// userType 为正数时只算该类用户（2 司机、3 工人），为负数时除去该类用户
        /// </summary>
        private decimal Sum(string total, string condition, Dictionary<string, string> where, int userType)
        {
            // Example: userType -2 with condition "and type=3 " gives "userType<>@0 and type=3 "
            // with @0 = 2, so withdrawals by everyone except drivers are summed.
            var sql = new Sql("select " + total + " from [AccountLog] where " + (userType < 0 ? "userType<>@0 " : "userType=@0 ") + condition, Math.Abs(userType));
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<AccountLog>(sql, where, Where)) ?? 0;
        }
    }
}
