/*
 * Reads the PartnerOrder table: two paged lists, newest first, one keyed on the referring
 * partnerId and one on the ordering userId, plus counts of status-1 rows, either for one tel or as
 * the largest count of any tel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class PartnerOrderService : ServiceBase<PartnerOrder>
    {
        /// <summary>
        /// 合伙人推荐来的订单
        /// </summary>
        public Repository.Page<PartnerOrder> GetPartnerOrderList(string partnerId, int page, int size)
        {
            // Math.Max turns a page of 0 or below into page 1, and ToPage copies NPoco's page into
            // the repository's page type.
            return ToPage(Db.Page<PartnerOrder>(Math.Max(page, 1), size, "select * from [PartnerOrder] where partnerId=@0 order by createTime desc", partnerId));
        }

        /// <summary>
        /// 合伙人自己下的订单
        /// </summary>
        public Repository.Page<PartnerOrder> GetMyPartnerOrderList(string userId, int page, int size)
        {
            return ToPage(Db.Page<PartnerOrder>(Math.Max(page, 1), size, "select * from [PartnerOrder] where userId=@0 order by createTime desc", userId));
        }

        /// <summary>
        /// 单人（按手机号）完成订单数的最大值
        /// </summary>
        public int GetFinishMaxOrderCount()
        {
            // The inner query counts status-1 rows per tel and the outer one takes the largest
            // count, so tels with 3 and 5 give 5. With no such rows the max is null, which becomes
            // 0.
            return Db.ExecuteScalar<int?>("select max(n) from (select count(*) as n from [PartnerOrder] where status=1 group by tel) t") ?? 0;
        }

        public int GetFinishOrderCountByTel(string tel)
        {
            return Db.ExecuteScalar<int>("select count(*) from [PartnerOrder] where status=1 and tel=@0", tel);
        }
    }
}
