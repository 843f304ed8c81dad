/*
 * Reads the users an endorser has referred, either as a plain list or as a page joined with each
 * shipper's name and phone plus that user's finished-order count.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class EndorserCorrelationService : ServiceBase<EndorserCorrelation>
    {
        /// <summary>
        /// 代言人推荐的全部用户
        /// </summary>
        public List<EndorserCorrelation> GetUserByEndorserId(string endorserId)
        {
            return Fetch("select * from EndorserCorrelation where endorserId=@0", endorserId);
        }

        /// <summary>
        /// 代言人推荐的用户一页（新的在前），带各自的完成订单数；recordCount 为总人数
        /// </summary>
        public List<UserCorrelationByEndrserId> getUserListByEndorserInProc(Guid endorserId, int pageSize, int pageIndex, ref int recordCount)
        {
            // The page index is not clamped here. The left join keeps referrals whose user has no
            // UserShipper row, returning a null name and tel. NPoco expands FinishedStatus into
            // the "in (@1)" list, and the count also requires cancelStatus 0, which matches the
            // rule in EndorserOrderCorrelationService.
            var page = Db.Page<UserCorrelationByEndrserId>(pageIndex, pageSize,
                "select c.userId, s.name, s.tel, c.createTime, (select count(*) from [Order] o where o.shipperId=c.userId and o.status in (@1) and o.cancelStatus=0) finishedOrderCount"
                + " from EndorserCorrelation c left join UserShipper s on s.id=c.userId where c.endorserId=@0 order by c.createTime desc",
                endorserId, EndorserOrderCorrelationService.FinishedStatus);
            // TotalItems is a long, and the cast assumes the total fits in an int.
            recordCount = (int)page.TotalItems;
            return page.Items;
        }
    }
}
