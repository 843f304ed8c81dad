/*
 * Reads and updates coupons in the Discount table: the highest coupon number, welfare-coupon
 * paging, lists of enabled and sendable coupons, lookup by description, and marking a coupon as
 * grouped.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public class DiscountService : ServiceBase<Discount>
    {
        /// <summary>
        /// 最大的券编号
        /// </summary>
        public int GetMaxId()
        {
            // max returns null on an empty table, and the ?? maps it to 0.
            return Db.ExecuteScalar<int?>("select max(no) from [Discount]") ?? 0;
        }

        /// <summary>
        /// 福利券（getType 8 购买）
        /// </summary>
        public Repository.Page<Discount> PageWelfare(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // Copies the caller's filters, or starts empty when they are null. Forcing getType to
            // 8 then neither alters the caller's dictionary nor lets it pick another type.
            var dic = new Dictionary<string, string>(where ?? new Dictionary<string, string>());
            dic["getType"] = "8";
            return Page(pageIndex, pageSize, dic, orderBy);
        }

        /// <summary>
        /// 启用的券
        /// </summary>
        public List<Discount> GetModelByEnabled()
        {
            return Fetch("select * from [Discount] where enabled=1 order by createTime desc");
        }

        /// <summary>
        /// 可由后台发放的券（getType 3 发放，启用）
        /// </summary>
        public List<Discount> GetSendDiscountList()
        {
            return Fetch("select * from [Discount] where enabled=1 and getType=3 order by createTime desc");
        }

        public Discount GetModelByName(string describe)
        {
            // Several coupons may share a description; ordering by createTime desc picks the
            // newest.
            return FirstOrDefault("select * from [Discount] where [describe]=@0 order by createTime desc limit 1", describe);
        }

        /// <summary>
        /// 标记为已加入组合
        /// </summary>
        public void UpdateIsGroup(Guid id)
        {
            Execute("update [Discount] set isGroup=1 where id=@0", id);
        }
    }
}
