/*
 * Manages partner accounts: lookups, the lock and salesperson flags, the partner tree through
 * parentId, and counts of referred orders from [PartnerOrder]. Where adds two threshold filters on
 * top of UserWhere.Common. GetAllList and PageService pass it to UserWhere.Build. PageService
 * wraps it to give ordercount a different meaning and restricts results to channelUser 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserPartnerService : ServiceBase<UserPartner>
    {
        public UserPartner GetById(string id)
        {
            return FirstOrDefault("select * from [UserPartner] where id=@0", id);
        }

        public UserPartner GetByTel(string tel)
        {
            return FirstOrDefault("select * from [UserPartner] where tel=@0", tel);
        }

        public bool Delete(string id)
        {
            return Remove(id);
        }

        /// <summary>
        /// 锁定（flag 大于 0）或解锁合伙人
        /// </summary>
        public int Lock(string id, int flag)
        {
            // flag > 0 is stored as a boolean, so any positive flag locks and zero or a negative
            // flag unlocks.
            return Execute("update [UserPartner] set isLock=@1 where id=@0", id, flag > 0);
        }

        /// <summary>
        /// 设为业务员（flag 1）或取消
        /// </summary>
        public int changeChannelUser(string id, int flag)
        {
            // flag is written exactly as given, so values other than 0 or 1 are stored unchanged.
            return Execute("update [UserPartner] set channelUser=@1 where id=@0", id, flag);
        }

        /// <summary>
        /// 下级合伙人
        /// </summary>
        public List<UserPartner> GetChildPartnerList(string id)
        {
            return Fetch("select * from [UserPartner] where parentId=@0 order by createTime desc", id);
        }

        /// <summary>
        /// 合伙人推荐的订单数
        /// </summary>
        public int GetTotalChildOrderCount(string id)
        {
            return Db.ExecuteScalar<int>("select count(*) from [PartnerOrder] where partnerId=@0", id);
        }

        /// <summary>
        /// 合伙人列表条件：UserWhere.Common 之外有推荐单量、下级人数的下限
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "ordercount":
                    // Correlated on the outer [UserPartner] row. A value of 5 keeps partners with
                    // at least five referred orders.
                    sql.Append("and (select count(*) from [PartnerOrder] o where o.partnerId=[UserPartner].id)>=@0", value.ToInt());
                    return true;
                case "childUserCount":
                    // Counts direct children only, one level down through parentId.
                    sql.Append("and (select count(*) from [UserPartner] c where c.parentId=[UserPartner].id)>=@0", value.ToInt());
                    return true;
            }
            return UserWhere.Common(sql, "[UserPartner]", key, value);
        }

        public List<UserPartner> GetAllList(Dictionary<string, string> where, string orderBy)
        {
            return Db.Fetch<UserPartner>(UserWhere.Build<UserPartner>("select * from [UserPartner]", where, Where, orderBy));
        }

        /// <summary>
        /// 业务员（channelUser 1）列表；ordercount 1 为推荐过订单，0 为没有
        /// </summary>
        public Repository.Page<UserPartner> PageService(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            // channelUser=1 and then orderBy are appended after all filters, and orderBy goes in
            // as raw SQL.
            var sql = UserWhere.Build<UserPartner>("select * from [UserPartner]", where, (s, key, value) =>
            {
                if (key == "ordercount")
                {
                    // Here ordercount is a yes/no test instead of the threshold used in Where: 1
                    // keeps partners with any referred order, and 0 keeps those with none.
                    s.Append((value.ToInt() > 0 ? "and" : "and not") + " exists (select 1 from [PartnerOrder] o where o.partnerId=[UserPartner].id)");
                    return true;
                }
                return Where(s, key, value);
            }).Append("and channelUser=1").Append(orderBy);
            // A page below 1 is clamped to 1.
            return ToPage(Db.Page<UserPartner>(Math.Max(page, 1), size, sql));
        }
    }
}
