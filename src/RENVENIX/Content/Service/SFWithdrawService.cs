/*
 * Lists and reviews driver withdrawal requests. Because T is V_SFWithdraw, the base Page reads
 * from that view, while DoSFWithdraw hands the SFWithdraw table name to WithdrawService.Deal.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 顺丰车司机提现申请（表 SFWithdraw，列表读视图 V_SFWithdraw）
    /// </summary>
    public class SFWithdrawService : ServiceBase<V_SFWithdraw>
    {
        public Repository.Page<V_SFWithdraw> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 审核提现，同 WithdrawService.DoWithdraw
        /// </summary>
        public void DoSFWithdraw(string id, int s, int d, string desc)
        {
            // Guid.Parse throws on an id that is not a Guid; s, d and desc pass through unchanged.
            WithdrawService.Deal("SFWithdraw", "UserBusiness", 2, Guid.Parse(id), s, d, desc);
        }

        /// <summary>
        /// name 姓名或电话；star/end 申请时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "name")
            {
                sql.Append("and (name like @0 or tel like @0)", "%" + value + "%");
                return true;
            }
            // Other keys go to MoneyFilter.Time on createTime, and its result decides whether the
            // base equality filter still applies.
            return MoneyFilter.Time(sql, key, value, "createTime");
        }
    }
}
