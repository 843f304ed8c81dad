/*
 * Serves worker accounts: lookups, broadcast recipient lists, locking, list filters, membership
 * statistics, push-level recalculation and payment updates. List queries go through
 * UserWhere.Build with this class's Where, which handles worker-only keys and then falls back to
 * UserWhere.Common. The statistics use CountSql, which binds the time filters to either purchase
 * start time or registration time. Payment updates first record the transaction number and change
 * nothing when that recording is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserWorkerService : ServiceBase<UserWorker>
    {
        public UserWorker GetById(string id)
        {
            return FirstOrDefault("select * from [UserWorker] where id=@0", id);
        }

        public UserWorker GetByTel(string tel)
        {
            return FirstOrDefault("select * from [UserWorker] where tel=@0", tel);
        }

        /// <summary>
        /// 某城市的工人（群发推送用）
        /// </summary>
        public List<UserWorker> GetByCity(string city)
        {
            return Fetch("select * from [UserWorker] where city=@0", city);
        }

        /// <summary>
        /// 群发消息的工人：城市（逗号分隔）、工种编码（逗号分隔，空为全部）
        /// </summary>
        public List<UserWorker> GetUserListByCity(string citys, string workerCodes)
        {
            // The list binds as an IN list, so "A,B" matches workers in city A or B. A null citys
            // throws on Split.
            var sql = new Sql("select * from [UserWorker] where city in (@0)", citys.Split(',').ToList());
            if (!string.IsNullOrEmpty(workerCodes))
            {
                // Codes are turned to numbers with ToInt before matching; an empty workerCodes
                // leaves the type unfiltered.
                sql.Append("and workerType in (@0)", workerCodes.Split(',').Select(c => c.ToInt()).ToList());
            }
            return Db.Fetch<UserWorker>(sql);
        }

        /// <summary>
        /// 跟进会员的客服名单
        /// </summary>
        public List<string> GetByFollow()
        {
            // Rows with NULL followUser also drop out, because a comparison with NULL is not true
            // in SQL.
            return Db.Fetch<string>("select distinct followUser from [UserWorker] where followUser<>''");
        }

        public string CreatePwd(string pwd, string salt)
        {
            return AppService.ManagerService.EncryptPassword(pwd, salt);
        }

        /// <summary>
        /// 锁定（flag 大于 0）或解锁工人，记下操作人
        /// </summary>
        public int Lock(string id, int flag, string userName)
        {
            // Returns the number of rows changed, 0 when the id is unknown.
            return Execute("update [UserWorker] set isLock=@1, lockUser=@2 where id=@0", id, flag > 0, userName);
        }

        /// <summary>
        /// 工人列表的查询条件：UserWhere.Common 之外有工种、技能认证、免费会员、完成率
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // This switch is case-sensitive, so "carType" and "cartype" are listed separately. Any
            // other spelling reaches UserWhere.Common, which lowers the key.
            switch (key)
            {
                case "carType":
                case "cartype":
                    sql.Append("and [UserWorker].workerType=@0", value.ToInt());
                    return true;
                case "worktype":
                    sql.Append("and [UserWorker].id in (select userid from UserWorkerJobCheck where workerTypeId=@0)", value);
                    return true;
                case "skillstatus":
                    sql.Append("and [UserWorker].id in (select userid from UserWorkerJobCheck where status=@0)", value.ToInt());
                    return true;
                case "cbvip":
                    sql.Append("and [UserWorker].FreeSnapCount>0");
                    return true;
                case "isVipUser":
                    // 会员筛选框里除了是否会员，还有各跟进客服的名字
                    int vip;
                    // A numeric value such as "1" filters on the membership flag. Any other text,
                    // such as a staff name, filters on followUser.
                    if (int.TryParse(value, out vip))
                    {
                        sql.Append("and [UserWorker].isVIPUser=@0", vip);
                    }
                    else
                    {
                        sql.Append("and [UserWorker].followUser=@0", value);
                    }
                    return true;
                case "complete":
                    // complete is a lower bound and complete2 an upper bound, both inclusive;
                    // decimal.Parse throws on text that is not a number.
                    sql.Append("and [UserWorker].completeRate>=@0", decimal.Parse(value));
                    return true;
                case "complete2":
                    sql.Append("and [UserWorker].completeRate<=@0", decimal.Parse(value));
                    return true;
            }
            // Keys unknown to both this switch and Common return false, letting Build try a
            // property-name equality filter.
            return UserWhere.Common(sql, "[UserWorker]", key, value);
        }

        public List<UserWorker> GetAllWorkerList(Dictionary<string, string> where, string orderBy)
        {
            return Db.Fetch<UserWorker>(UserWhere.Build<UserWorker>("select * from [UserWorker]", where, Where, orderBy));
        }

        /// <summary>
        /// 待审核图片资料的工人：已上传手持身份证或健康证
        /// </summary>
        public Repository.Page<UserWorker> GetWorkerPicList(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            // Build is given no orderBy, so the image condition can still be appended before the
            // caller's ordering.
            var sql = UserWhere.Build<UserWorker>("select * from [UserWorker]", where, Where)
                .Append("and (coalesce(ImgIdCardInHand,'')<>'' or coalesce(ImgHealthCard,'')<>'')").Append(orderBy);
            return ToPage(Db.Page<UserWorker>(Math.Max(page, 1), size, sql));
        }

        /// <summary>
        /// 会员工人及会员剩余天数（按最后一条会员记录的结束时间）
        /// </summary>
        public Repository.Page<UserWorker> GetWorkerListExpire(int page, int size, Dictionary<string, string> where, string orderBy)
        {
            // expireDays comes from the latest endTime among the worker's purchase records; a
            // worker with no record gets NULL from max.
            var sql = UserWhere.Build<UserWorker>("select [UserWorker].*, datediff((select max(c.endTime) from WorkerVIPSettingCorrelation c where c.userId=[UserWorker].id), getdate()) as expireDays from [UserWorker]",
                where, Where).Append("and [UserWorker].isVIPUser=1").Append(orderBy);
            return ToPage(Db.Page<UserWorker>(Math.Max(page, 1), size, sql));
        }

        /// <summary>
        /// 注册工人总数
        /// </summary>
        public int GetTempWorkerCount()
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserWorker]");
        }

        /// <summary>
        /// 会员统计的条件：工人、城市、时间段、工种、近期单量、免费会员、购买的免费/付费
        /// </summary>
        private Sql CountSql(string select, Dictionary<string, string> where, string timeColumn)
        {
            // Unlike Build, keys not in this switch are ignored, and a null dictionary throws.
            var sql = new Sql(select + " where 1=1");
            foreach (var kv in where.Where(kv => !string.IsNullOrEmpty(kv.Value)))
            {
                switch (kv.Key)
                {
                    case "userId":
                        sql.Append("and [UserWorker].id=@0", kv.Value);
                        break;
                    case "userids":
                        // userids is matched as a substring of the city column.
                        sql.Append("and [UserWorker].city like @0", "%" + kv.Value + "%");
                        break;
                    case "mycity":
                        sql.Append("and [UserWorker].city in (@0)", kv.Value.Split(',').ToList());
                        break;
                    case "star":
                        // timeColumn picks what the period measures: c.startTime counts purchases
                        // made in it, while [UserWorker].createTime counts workers registered in
                        // it.
                        sql.Append("and " + timeColumn + ">=@0", DateTime.Parse(kv.Value));
                        break;
                    case "end":
                        sql.Append("and " + timeColumn + "<@0", DateTime.Parse(kv.Value));
                        break;
                    case "WorkerType":
                        sql.Append("and [UserWorker].workerType=@0", kv.Value.ToInt());
                        break;
                    case "recentDay":
                    case "cbvip":
                        // These go through Where. "recentDay" misses its case-sensitive switch and
                        // reaches UserWhere.Common's recentday case; "cbvip" adds FreeSnapCount>0.
                        Where(sql, kv.Key, kv.Value);
                        break;
                    case "freetype":
                        // 购买记录 c 的免费（0）/付费；只数工人的统计没有购买记录
                        if (timeColumn.StartsWith("c."))
                        {
                            // A value of "0" selects free purchases, and any other value selects
                            // paid ones.
                            sql.Append(kv.Value == "0" ? "and c.amount=0" : "and c.amount>0");
                        }
                        break;
                }
            }
            return sql;
        }

        /// <summary>
        /// 平台会员（购买记录）数
        /// </summary>
        public int GetPlatformUserVipCount(Dictionary<string, string> where)
        {
            return Db.ExecuteScalar<int>(CountSql("select count(*) from WorkerVIPSettingCorrelation c join [UserWorker] on [UserWorker].id=c.userId", where, "c.startTime"));
        }

        /// <summary>
        /// 会员费合计（元，取整）
        /// </summary>
        public int totalSumAmount(Dictionary<string, string> where)
        {
            // coalesce makes an empty result 0; the cast drops the fraction, so 12.9 becomes 12.
            return (int)Db.ExecuteScalar<decimal>(CountSql("select coalesce(sum(c.amount),0) from WorkerVIPSettingCorrelation c join [UserWorker] on [UserWorker].id=c.userId", where, "c.startTime"));
        }

        /// <summary>
        /// 有免费抢单次数的工人数
        /// </summary>
        public int GetFreeUserCount(Dictionary<string, string> where)
        {
            // The FreeSnapCount condition follows CountSql's conditions, so no ordering text may
            // come before it.
            return Db.ExecuteScalar<int>(CountSql("select count(*) from [UserWorker]", where, "[UserWorker].createTime").Append("and [UserWorker].FreeSnapCount>0"));
        }

        /// <summary>
        /// 有免费抢单次数的会员工人数
        /// </summary>
        public int GetFreeUserVipCount(Dictionary<string, string> where)
        {
            return Db.ExecuteScalar<int>(CountSql("select count(*) from [UserWorker]", where, "[UserWorker].createTime").Append("and [UserWorker].FreeSnapCount>0 and [UserWorker].isVIPUser=1"));
        }

        /// <summary>
        /// 有免费抢单次数的工人总数
        /// </summary>
        public int GetTotalFreeUserCount()
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserWorker] where FreeSnapCount>0");
        }

        /// <summary>
        /// 工友列表条件（关键字、注册时间段、省市区）下的工人数；vip 为 true 时只数会员
        /// </summary>
        public int getusercountFromFriend(Dictionary<string, string> where, bool vip)
        {
            // Renames keywords to name so UserWhere.Common's name-or-phone search applies. A
            // dictionary holding both keys makes ToDictionary throw on the duplicate.
            var filter = where.ToDictionary(kv => kv.Key == "keywords" ? "name" : kv.Key, kv => kv.Value);
            var sql = UserWhere.Build<UserWorker>("select count(*) from [UserWorker]", filter, Where);
            // Build added no ordering, so the member condition can still be appended.
            return Db.ExecuteScalar<int>(vip ? sql.Append("and isVIPUser=1") : sql);
        }

        /// <summary>
        /// 按完成单量和评分重定工人的推送等级
        /// </summary>
        public void SetWorkerLeavelInfo(UserWorker worker)
        {
            if (worker == null)
            {
                return;
            }
            // Only orders whose status is among UserBusinessService.FinishedStatus count toward
            // the level.
            int finished = Db.ExecuteScalar<int>("select count(*) from [Order] where businessId=@0 and status in (@1)", worker.id.ToString(), UserBusinessService.FinishedStatus);
            // A worker with no comments is rated 5, since avg over no rows is NULL.
            decimal star = Db.ExecuteScalar<decimal?>("select avg(c.star) from [Comment] c join [Order] o on o.orderNo=c.orderNo where o.businessId=@0", worker.id.ToString()) ?? 5;
            new UserLeavelService().SetUserLeavel(worker.id, finished, star, true);
        }

        public void SetWorkerLeavelInfo(string id)
        {
            SetWorkerLeavelInfo(GetById(id));
        }

        public bool ValidaePostAccountInfo(string userId, string tradeNo)
        {
            // True only when the worker exists and its stored bond trade number differs from
            // tradeNo. NULL is read as an empty string, so a worker with no stored bond trade
            // number passes for any non-empty tradeNo.
            return Db.ExecuteScalar<int>("select count(*) from [UserWorker] where id=@0 and coalesce(bondTradeNo,'')<>@1", userId, tradeNo) > 0;
        }

        public bool ValidaePostSettleFeeInfo(string userId, string tradeNo)
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserWorker] where id=@0 and coalesce(SettledTradeNo,'')<>@1", userId, tradeNo) > 0;
        }

        public int SetBondStatus(int status, string statusMsg, string tradeNo, int payType, string userId)
        {
            // Returns the number of rows updated, 0 for an unknown userId.
            return Execute("update [UserWorker] set bondStatus=@0, bondStatusMsg=@1, bondTradeNo=@2, bondPayType=@3 where id=@4", status, statusMsg, tradeNo, payType, userId);
        }

        public int SetSettledFeeStatus(int status, string statusMsg, string tradeNo, int payType, string userId)
        {
            return Execute("update [UserWorker] set SettledStatus=@0, SettledStatusMsg=@1, SettledTradeNo=@2, SettledPayType=@3 where id=@4", status, statusMsg, tradeNo, payType, userId);
        }

        /// <summary>
        /// 购买抢单次数，并成为会员；同一交易号只记一次
        /// </summary>
        public int UpdateUserAwardSnapCount(int status, string tradeNo, int payType, string userId, string transactionNo, int count, decimal amount)
        {
            // When RecordOutNo returns false, the method returns 0 and leaves the worker
            // untouched.
            if (!new OrderTransactionLogService().RecordOutNo(transactionNo, tradeNo))
            {
                return 0;
            }
            // Adds count to the existing free-snap balance instead of replacing it.
            return Execute("update [UserWorker] set FreeSnapCount=FreeSnapCount+@1, isVIPUser=1 where id=@0", userId, count);
        }

        /// <summary>
        /// 购买会员：按会员套餐（flag 为套餐 id）的服务天数记一条会员记录，工人成为会员；同一交易号只记一次
        /// </summary>
        public int UpdateUserAwardInfo(int status, string tradeNo, int payType, string userId, string transactionNo, string flag, decimal amount)
        {
            if (!new OrderTransactionLogService().RecordOutNo(transactionNo, tradeNo))
            {
                return 0;
            }
            // A package id with no serviceDay gives 0 days. The record is still written with its
            // end equal to its start, and the worker is still marked as a member.
            int days = Db.ExecuteScalar<int?>("select serviceDay from WorkerVIPGroupSetting where id=@0", flag) ?? 0;
            // With serviceDay 30, endTime is 30 days after startTime. DateTime.Now is read once
            // for each column.
            Execute("insert into WorkerVIPSettingCorrelation (id, userId, amount, serviceDays, startTime, endTime) values (@0, @1, @2, @3, @4, @5)",
                Guid.NewGuid(), userId, amount, days, DateTime.Now, DateTime.Now.AddDays(days));
            // The result is the UserWorker row count, not the insert's.
            return Execute("update [UserWorker] set isVIPUser=1 where id=@0", userId);
        }
    }
}
