/*
 * Data access for drivers stored in UserBusiness: lookups by id, phone, name or ID card; list and
 * page filters; VIP purchase counts and totals; level recalculation from finished orders and
 * ratings; base-info submission; and payment callbacks. Payment handling works in pairs. A
 * ValidaePost method checks that the stored trade number differs from the incoming one, and the
 * matching Set method then stores it, so a repeated callback with the same number fails the check.
 * Purchases of snap counts or memberships first go through OrderTransactionLogService.RecordOutNo
 * and do nothing when it returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Dto;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserBusinessService : ServiceBase<UserBusiness>
    {
        /// <summary>
        /// 已完成（已支付、已结束）的订单状态
        /// </summary>
        public static readonly int[] FinishedStatus =
        {
            (int)OrderStatus.Paid, (int)OrderStatus.OrderSetover, (int)StatusDelayBook.DelayOrderF, (int)OrderStatus.Wpaid, (int)OrderStatus.Wordersetover
        };

        public UserBusiness GetById(string id)
        {
            return FirstOrDefault("select * from [UserBusiness] where id=@0", id);
        }

        public UserBusiness GetByTel(string tel)
        {
            return FirstOrDefault("select * from [UserBusiness] where tel=@0", tel);
        }

        /// <summary>
        /// 按姓名或电话取司机
        /// </summary>
        public UserBusiness GetByUser(string key)
        {
            // When several drivers share the name or phone, the one with the newest createTime
            // wins; no match gives null.
            return FirstOrDefault("select * from [UserBusiness] where name=@0 or tel=@0 order by createTime desc", key);
        }

        /// <summary>
        /// 按姓名、电话或身份证号取司机
        /// </summary>
        public UserBusiness GetByUserAndType(string key)
        {
            return FirstOrDefault("select * from [UserBusiness] where name=@0 or tel=@0 or idCard=@0 order by createTime desc", key);
        }

        public string CreatePwd(string pwd, string salt)
        {
            return AppService.ManagerService.EncryptPassword(pwd, salt);
        }

        /// <summary>
        /// 锁定（flag 大于 0）或解锁司机
        /// </summary>
        public int Lock(string id, int flag)
        {
            // A flag of 1 locks; 0 or -1 unlocks. Returns the number of rows changed.
            return Execute("update [UserBusiness] set isLock=@1 where id=@0", id, flag > 0);
        }

        /// <summary>
        /// 司机列表的查询条件（见 UserWhere.Common；另有邀请司机数）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // The subquery counts DriverInviteCorrelation rows whose userId is this driver, that
            // is, the invitations the driver made. "3" yields >=3 and "0" yields =0.
            if (key == "invitedrivercount")
            {
                // 大于 0：邀请的司机不少于该数；0：没有邀请过司机
                sql.Append("and (select count(*) from DriverInviteCorrelation c where c.userId=[UserBusiness].id)" + (value.ToInt() > 0 ? ">=@0" : "=@0"), value.ToInt());
                return true;
            }
            switch (key)
            {
                // 会员司机列表：完成率区间（0~1）、有免费抢单次数、资格证审核状态
                case "complete":
                    // decimal.Parse throws on non-numeric text. complete 0.6 with complete2 0.9
                    // keeps rates from 0.6 to 0.9, both ends included.
                    sql.Append("and [UserBusiness].completeRate>=@0", decimal.Parse(value));
                    return true;
                case "complete2":
                    sql.Append("and [UserBusiness].completeRate<=@0", decimal.Parse(value));
                    return true;
                case "cbvip":
                    // The value is ignored; any cbvip entry that reaches here adds the condition.
                    sql.Append("and ([UserBusiness].FreeSnapCount>0 or [UserBusiness].FreeSnapCount2>0)");
                    return true;
                case "skillstatus":
                    // Matches drivers with at least one UserDriverJobCheck row in that status,
                    // whatever their other check rows say.
                    sql.Append("and [UserBusiness].id in (select userid from UserDriverJobCheck where status=@0)", value.ToInt());
                    return true;
            }
            // Keys not handled above are passed to UserWhere.Common with [UserBusiness] as its
            // table argument.
            return UserWhere.Common(sql, "[UserBusiness]", key, value);
        }

        public List<UserBusiness> GetDriverList(Dictionary<string, string> where, string orderBy)
        {
            // Passes this class's Where as the per-key callback and returns every matching row
            // without paging.
            return Db.Fetch<UserBusiness>(UserWhere.Build<UserBusiness>("select * from [UserBusiness]", where, Where, orderBy));
        }

        /// <summary>
        /// 邀请工作的司机列表：scope 限定范围，另按最近一次邀请的状态、失败类型、邀请人、邀请时间、培训时间过滤
        /// </summary>
        public Repository.Page<UserBusiness> GetInviteDriverList(int page, int size, Dictionary<string, string> where, string orderBy, string scope, bool collar)
        {
            // {0} is replaced by a column of the driver's most recent DriverInviteRecord. A driver
            // with no record gives null, which fails every comparison built from it.
            const string last = "(select {0} from DriverInviteRecord r where r.userId=[UserBusiness].id order by r.createTime desc limit 1)";
            var sql = UserWhere.Build<UserBusiness>("select * from [UserBusiness]", where, (s, key, value) =>
            {
                switch (key)
                {
                    case "inviteStatus":
                        // For inviteStatus "2", the status of the driver's latest invite record
                        // must equal 2; earlier records are ignored.
                        s.Append("and " + string.Format(last, "r.status") + "=@0", value.ToInt());
                        return true;
                    case "errorType":
                        s.Append("and " + string.Format(last, "r.errorType") + "=@0", value.ToInt());
                        return true;
                    case "inviteUser":
                        // collar switches the source: either a DriverCollerUserRecord with status
                        // 1 naming that collerUser, or any DriverInviteRecord naming that
                        // invateUser, not only the latest one.
                        s.Append(collar ? "and exists (select 1 from DriverCollerUserRecord c where c.userId=[UserBusiness].id and c.status=1 and c.collerUser=@0)"
                            : "and exists (select 1 from DriverInviteRecord r where r.userId=[UserBusiness].id and r.invateUser=@0)", value);
                        return true;
                    case "invitestar":
                    case "upstar":
                        // upstar compares the latest record's trainTime and invitestar its
                        // createTime. Lower bounds are inclusive and upper bounds exclusive, and
                        // DateTime.Parse throws on text that is not a date.
                        s.Append("and " + string.Format(last, key == "upstar" ? "r.trainTime" : "r.createTime") + ">=@0", DateTime.Parse(value));
                        return true;
                    case "inviteend":
                    case "upend":
                        s.Append("and " + string.Format(last, key == "upend" ? "r.trainTime" : "r.createTime") + "<@0", DateTime.Parse(value));
                        return true;
                }
                // Keys not handled here fall through to the class's Where, and from there to
                // UserWhere.Common.
                return Where(s, key, value);
            });
            // scope is appended after the filters and orderBy after scope, both as raw SQL, so
            // scope must be a condition that starts with and, or be empty. A page of 0 or below
            // becomes 1.
            return ToPage(Db.Page<UserBusiness>(Math.Max(page, 1), size, sql.Append(scope).Append(orderBy)));
        }

        /// <summary>
        /// 有推送设备号的某城市司机
        /// </summary>
        public IEnumerable<UserBusiness> GetMobileIdUserByCity(string city)
        {
            // A null mobileId also fails <>'', so only drivers with a non-empty device id are
            // returned.
            return Fetch("select * from [UserBusiness] where city=@0 and mobileId<>''", city);
        }

        /// <summary>
        /// 群发消息的司机：城市（逗号分隔）、车型编码（逗号分隔，空为全部）、基本信息审核状态（-1 或空为全部）
        /// </summary>
        public List<UserBusiness> GetUserListByCity(string citys, string carCodes, string baseInfoStatus)
        {
            // citys must not be null. Its parts are passed as one list and expanded into the in
            // clause, so "A,B" gives city in ('A','B').
            var sql = new Sql("select * from [UserBusiness] where city in (@0)", citys.Split(',').ToList());
            if (!string.IsNullOrEmpty(carCodes))
            {
                sql.Append("and carType in (@0)", carCodes.Split(',').Select(c => c.ToInt()).ToList());
            }
            // With -1 the filter is skipped; "0" adds baseInfoStatus=0.
            if (baseInfoStatus.ToInt(-1) > -1)
            {
                sql.Append("and baseInfoStatus=@0", baseInfoStatus.ToInt());
            }
            return Db.Fetch<UserBusiness>(sql);
        }

        /// <summary>
        /// 注册司机总数
        /// </summary>
        public int GetTempDriverCount()
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserBusiness]");
        }

        /// <summary>
        /// 会员购买记录的条件：司机、城市、购买时间、车型、会员类型（套餐的推荐类型，同 UserVIPSettingCorrelationService）
        /// </summary>
        private Sql VipSql(string select, Dictionary<string, string> where)
        {
            var sql = new Sql(select + " from UserVIPSettingCorrelation c join [UserBusiness] u on u.id=c.userId where 1=1");
            // where must not be null. Only null values are skipped, so an empty star or end still
            // reaches DateTime.Parse and throws, and unknown keys add nothing.
            foreach (var kv in where.Where(kv => kv.Value != null))
            {
                switch (kv.Key)
                {
                    case "userId":
                        sql.Append("and c.userId=@0", kv.Value);
                        break;
                    case "userids":
                        // The key named userids matches u.city as a substring.
                        sql.Append("and u.city like @0", "%" + kv.Value + "%");
                        break;
                    case "mycity":
                        sql.Append("and u.city in (@0)", kv.Value.Split(',').ToList());
                        break;
                    case "star":
                        sql.Append("and c.createTime>=@0", DateTime.Parse(kv.Value));
                        break;
                    case "end":
                        sql.Append("and c.createTime<@0", DateTime.Parse(kv.Value));
                        break;
                    case "cartype":
                        sql.Append("and u.carType=@0", kv.Value.ToInt());
                        break;
                    case "viptype":
                        // Keeps purchases whose package's recommendType equals the value.
                        sql.Append("and c.userVIPGroupSettingId in (select id from [UserVIPGroupSetting] where recommendType=@0)", kv.Value);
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
            // Counts purchase rows, so a driver who bought twice counts twice.
            return Db.ExecuteScalar<int>(VipSql("select count(*)", where));
        }

        /// <summary>
        /// 会员费合计（元，取整）
        /// </summary>
        public int totalSumAmount(Dictionary<string, string> where)
        {
            // coalesce gives 0 when nothing matches, and the int cast drops the fraction: 199.9 +
            // 100.5 = 300.4 becomes 300.
            return (int)Db.ExecuteScalar<decimal>(VipSql("select coalesce(sum(c.amount),0)", where));
        }

        /// <summary>
        /// 按完成单量和评分重定司机的推送等级
        /// </summary>
        public void SetDriverLeavelInfo(UserBusiness driver)
        {
            if (driver == null)
            {
                return;
            }
            // The status array is expanded into the in list, and businessId is compared with the
            // id as text.
            int finished = Db.ExecuteScalar<int>("select count(*) from [Order] where businessId=@0 and status in (@1)", driver.id.ToString(), FinishedStatus);
            // Averages stars over the comments on all of the driver's orders, finished or not.
            // With no comments the average is null and 5 is used.
            decimal star = Db.ExecuteScalar<decimal?>("select avg(c.star) from [Comment] c join [Order] o on o.orderNo=c.orderNo where o.businessId=@0", driver.id.ToString()) ?? 5;
            // A driver with no orders and no comments is passed 0 and 5.
            new UserLeavelService().SetUserLeavel(driver.id, finished, star, false);
        }

        public void SetDriverLeavelInfo(string id)
        {
            // An unknown id gives null, and the overload above then does nothing.
            SetDriverLeavelInfo(GetById(id));
        }

        /// <summary>
        /// 保存司机后，把他的审核状态同步到邀请他的那条邀请关系上（邀请奖励按此判断）
        /// </summary>
        public void UpdateDriverInviteInfo(UserBusiness driver)
        {
            // Here inviteUserId holds the invited driver, unlike the userId used in Where to count
            // invitations; every matching row is updated.
            Execute("update DriverInviteCorrelation set status=@1 where inviteUserId=@0", driver.id, driver.baseInfoStatus);
        }

        /// <summary>
        /// 司机提交的基本资料，提交后待审核
        /// </summary>
        public void DriverUpdateBaseInfo(DriverBaseInfoInput input, string userId)
        {
            var driver = GetById(userId);
            // Reading through a JObject depends on the DTO's property names matching these keys
            // exactly; a missing string key leaves its field null.
            var v = JObject.FromObject(input);
            driver.carNo = (string)v["CarNo"];
            driver.city = (string)v["City"];
            driver.carType = (int)v["CarType"];
            driver.areaName = (string)v["AreaName"];
            driver.driveNo = (string)v["DriveNo"];
            driver.idCard = (string)v["IdCard"];
            driver.imgCarNo = (string)v["ImgCar"];
            driver.imgBaoxian = (string)v["ImgCarSafe"];
            driver.imgJiashi = (string)v["ImgDrive"];
            driver.imgIdCard1 = (string)v["ImgIdCard1"];
            driver.imgXingshi = (string)v["ImgTravel"];
            driver.name = (string)v["RealName"];
            driver.sex = (int)v["Sex"];
            // Every submission resets the status to BaseInfoAudit, whatever it was before.
            driver.baseInfoStatus = (int)StatusEnum.BaseInfoAudit;
            Update(driver);
        }

        /// <summary>
        /// 支付回调是否未处理过：司机存在且保证金交易号不是这一笔
        /// </summary>
        public bool ValidaePostAccountInfo(string userId, string tradeNo)
        {
            // coalesce makes a driver with no stored number (null) differ from any non-empty trade
            // number. Stored T1 with incoming T1 gives false; with T2 it gives true.
            return Db.ExecuteScalar<int>("select count(*) from [UserBusiness] where id=@0 and coalesce(bondTradeNo,'')<>@1", userId, tradeNo) > 0;
        }

        public bool ValidaePostServiceFeeInfo(string userId, string tradeNo)
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserBusiness] where id=@0 and coalesce(serviceTradeNo,'')<>@1", userId, tradeNo) > 0;
        }

        public bool ValidaePostSettledFeeInfo(string userId, string tradeNo)
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserBusiness] where id=@0 and coalesce(SettledTradeNo,'')<>@1", userId, tradeNo) > 0;
        }

        /// <summary>
        /// 保证金缴纳结果
        /// </summary>
        public int SetBondStatus(int status, string statusMsg, string tradeNo, int payType, string userId)
        {
            // Storing tradeNo here is what makes ValidaePostAccountInfo reject a repeat of the
            // same callback.
            return Execute("update [UserBusiness] set bondStatus=@0, bondStatusMsg=@1, bondTradeNo=@2, bondPayType=@3 where id=@4", status, statusMsg, tradeNo, payType, userId);
        }

        /// <summary>
        /// 服务费缴纳结果
        /// </summary>
        public int SetServiceFeeStatus(int status, string statusMsg, string tradeNo, int payType, string userId)
        {
            // The serviceTradeNo stored here is what ValidaePostServiceFeeInfo compares against.
            return Execute("update [UserBusiness] set serviceStatus=@0, serviceTradeNo=@2, servicePayType=@3 where id=@4", status, statusMsg, tradeNo, payType, userId);
        }

        /// <summary>
        /// 认证费缴纳结果
        /// </summary>
        public int SetSettledFeeStatus(int status, string statusMsg, string tradeNo, int payType, string userId)
        {
            // The SettledTradeNo stored here is what ValidaePostSettledFeeInfo compares against.
            return Execute("update [UserBusiness] set SettledStatus=@0, SettledStatusMsg=@1, SettledTradeNo=@2, SettledPayType=@3 where id=@4", status, statusMsg, tradeNo, payType, userId);
        }

        /// <summary>
        /// 购买抢单次数：货运单（ordertypes 2）加到 FreeSnapCount2，其余加到 FreeSnapCount，并成为会员；同一交易号只记一次
        /// </summary>
        public int UpdateUserAwardSnapCount(int status, string tradeNo, int payType, string userId, string transactionNo, int count, decimal amount, string cartypeIds, int ordertypes, string remark)
        {
            if (!new OrderTransactionLogService().RecordOutNo(transactionNo, tradeNo))
            {
                return 0;
            }
            // ordertypes 2 picks FreeSnapCount2; any other value, 1 or 3 alike, picks
            // FreeSnapCount.
            string column = ordertypes == 2 ? "FreeSnapCount2" : "FreeSnapCount";
            // The column name is always one of the two literals above. The count is added, so 5
            // existing plus 10 bought gives 15, and an unknown userId updates 0 rows.
            return Execute("update [UserBusiness] set " + column + "=" + column + "+@1, isVIPUser=1 where id=@0", userId, count);
        }

        /// <summary>
        /// 购买会员：记一条会员购买记录（flag 为会员套餐 id），司机成为会员；同一交易号只记一次
        /// </summary>
        public int UpdateUserAwardInfoMoreVip(int status, string tradeNo, int payType, string userId, string transactionNo, string flag, decimal amount, string cartypeIds, int ordertypes, string transactionType)
        {
            if (!new OrderTransactionLogService().RecordOutNo(transactionNo, tradeNo))
            {
                return 0;
            }
            // These rows are what VipSql counts and sums for the member statistics above.
            Execute("insert into UserVIPSettingCorrelation (id, userId, userVIPGroupSettingId, amount, createTime) values (@0, @1, @2, @3, @4)",
                Guid.NewGuid(), userId, flag, amount, DateTime.Now);
            // Returns the rows updated on UserBusiness; the purchase row is inserted even when
            // userId matches no driver.
            return Execute("update [UserBusiness] set isVIPUser=1 where id=@0", userId);
        }
    }
}
