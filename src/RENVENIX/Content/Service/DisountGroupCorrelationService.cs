/*
 * Keeps the coupons of each coupon group as rows keyed by groupId. It looks rows up by group,
 * removes all of a group's rows and inserts new rows.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 优惠券组合包含的优惠券
    /// </summary>
    public class DisountGroupCorrelationService : ServiceBase<DisountGroupCorrelation>
    {
        public List<DisountGroupCorrelation> GetListByGroupId(Guid groupId)
        {
            return Fetch("select * from [DisountGroupCorrelation] where groupId=@0", groupId);
        }

        public DisountGroupCorrelation GetModelByGroupId(string groupId)
        {
            // Returns just one row of the group. Which one is not fixed, because the query has no
            // ordering.
            return FirstOrDefault("select * from [DisountGroupCorrelation] where groupId=@0", groupId);
        }

        /// <summary>
        /// 删除组合的全部券
        /// </summary>
        public void DeleteById(string groupId)
        {
            Execute("delete from [DisountGroupCorrelation] where groupId=@0", groupId);
        }

        /// <summary>
        /// 新增一行（每次新 id，同一对象可反复加入）
        /// </summary>
        public void Add(DisountGroupCorrelation model)
        {
            model.id = Guid.NewGuid();
            Insert(model);
        }
    }
}
