/*
 * Reads a driver's bonus records: a total over all rows of the user and a newest-first page of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    public class V_DriverBonusDetailService : ServiceBase<V_DriverBonusDetail>
    {
        /// <summary>
        /// 司机的奖励合计
        /// </summary>
        public decimal GetSumBonus(string userId)
        {
            // coalesce makes a driver with no rows return 0 instead of null.
            return Db.ExecuteScalar<decimal>("select coalesce(sum(amount),0) from [V_DriverBonusDetail] where userId=@0", userId);
        }

        public Page<V_DriverBonusDetail> GetListById(int pageIndex, int pageSize, string userId)
        {
            // Page numbers below 1 are treated as page 1.
            return ToPage(Db.Page<V_DriverBonusDetail>(Math.Max(pageIndex, 1), pageSize, "select * from [V_DriverBonusDetail] where userId=@0 order by createTime desc", userId));
        }
    }
}
