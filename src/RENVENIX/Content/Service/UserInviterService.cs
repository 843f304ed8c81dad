/*
 * Manages inviter records and counts the orders placed by the shippers they invited. Where adds
 * two threshold filters on top of UserWhere.Common. GetAllList passes Where to UserWhere.Build to
 * get an unpaged list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserInviterService : ServiceBase<UserInviter>
    {
        public UserInviter GetById(string id)
        {
            return FirstOrDefault("select * from [UserInviter] where id=@0", id);
        }

        public bool Delete(string id)
        {
            return Remove(id);
        }

        /// <summary>
        /// 推广员邀请来的货主下的订单数
        /// </summary>
        public int GetTotalChildOrderCount(string id)
        {
            // Orders are joined to shippers by shipperId and counted where the shipper's inviterId
            // matches. An inviter with no invited shippers, or whose shippers have no orders, gets
            // 0.
            return Db.ExecuteScalar<int>("select count(*) from [Order] o join [UserShipper] u on u.id=o.shipperId where u.inviterId=@0", id);
        }

        /// <summary>
        /// 推广员列表条件：UserWhere.Common 之外有邀请货主的下单数、人数下限
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "ordercount":
                    // This subquery is correlated on the outer [UserInviter] row, so the outer
                    // query must select from [UserInviter]. A value of 3 keeps inviters whose
                    // shippers placed at least three orders.
                    sql.Append("and (select count(*) from [Order] o join [UserShipper] u on u.id=o.shipperId where u.inviterId=[UserInviter].id)>=@0", value.ToInt());
                    return true;
                case "childUserCount":
                    sql.Append("and (select count(*) from [UserShipper] u where u.inviterId=[UserInviter].id)>=@0", value.ToInt());
                    return true;
            }
            // Keys not matched above fall through to the shared user filters.
            return UserWhere.Common(sql, "[UserInviter]", key, value);
        }

        public List<UserInviter> GetAllList(Dictionary<string, string> where, string orderBy)
        {
            return Db.Fetch<UserInviter>(UserWhere.Build<UserInviter>("select * from [UserInviter]", where, Where, orderBy));
        }
    }
}
