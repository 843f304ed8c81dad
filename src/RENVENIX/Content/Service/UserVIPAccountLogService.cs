using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserVIPAccountLogService : ServiceBase<UserVIPAccountLog>
    {
        /// <summary>
        /// 时段内已支付的购买次数
        /// </summary>
        public int GeDriverMonthVipCount(DateTime start, DateTime end)
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserVIPAccountLog] where status=1 and createTime>=@0 and createTime<@1", start, end);
        }

        /// <summary>
        /// 时段内已支付的购买金额
        /// </summary>
        public decimal GeWorkerMonthVipAmount(DateTime start, DateTime end)
        {
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [UserVIPAccountLog] where status=1 and createTime>=@0 and createTime<@1", start, end) ?? 0;
        }
    }
}
