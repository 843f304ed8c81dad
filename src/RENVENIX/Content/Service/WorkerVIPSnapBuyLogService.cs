using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class WorkerVIPSnapBuyLogService : ServiceBase<WorkerVIPSnapBuyLog>
    {
        /// <summary>
        /// 时段内已支付的购买次数
        /// </summary>
        public int GeWorkerSnapVipCount(DateTime start, DateTime end)
        {
            return Db.ExecuteScalar<int>("select count(*) from [WorkerVIPSnapBuyLog] where status=1 and createTime>=@0 and createTime<@1", start, end);
        }

        /// <summary>
        /// 时段内已支付的购买金额
        /// </summary>
        public decimal GeWorkerMonthVipAmount(DateTime start, DateTime end)
        {
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [WorkerVIPSnapBuyLog] where status=1 and createTime>=@0 and createTime<@1", start, end) ?? 0;
        }
    }
}
