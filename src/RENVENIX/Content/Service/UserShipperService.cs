/*
 * Manages shipper accounts and applies payment results to them. Register salts the password and
 * hashes it through AppService.ManagerService. List and count queries go through UserWhere.Build
 * with Where. The Pay methods handle successful info-fee, balance top-up and welfare-coupon
 * payments; the last two check the trade or order number before writing, so a repeat does not
 * apply twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserShipperService : ServiceBase<UserShipper>
    {
        public UserShipper GetById(string id)
        {
            return FirstOrDefault("select * from [UserShipper] where id=@0", id);
        }

        public UserShipper GetByTel(string tel)
        {
            return FirstOrDefault("select * from [UserShipper] where tel=@0", tel);
        }

        public string CreatePwd(string pwd, string salt)
        {
            return AppService.ManagerService.EncryptPassword(pwd, salt);
        }

        /// <summary>
        /// 保存货主；招聘用户（Usertbl）的编辑页也经由这里保存
        /// </summary>
        public override object Save(object model)
        {
            // Usertbl models go to a new UsertblService, and anything else is saved as a shipper
            // by the base class.
            return model is Usertbl ? new UsertblService().Save(model) : base.Save(model);
        }

        /// <summary>
        /// 后台为手机号注册货主
        /// </summary>
        public UserShipper Register(string tel, string pwd)
        {
            // The salt is the first six hex characters of a new GUID in N format, which is 32 hex
            // digits with no hyphens.
            string salt = Guid.NewGuid().ToString("N").Substring(0, 6);
            // sex defaults to Sex.Male, and the other profile fields keep their default values.
            var shipper = new UserShipper { tel = tel, salt = salt, pwd = CreatePwd(pwd, salt), sex = (int)Sex.Male, createTime = DateTime.Now };
            Insert(shipper);
            return shipper;
        }

        /// <summary>
        /// 锁定或解锁货主，记下原因
        /// </summary>
        public int Lock(string id, bool isLock, string remark)
        {
            return Execute("update [UserShipper] set isLock=@1, lockRemark=@2 where id=@0", id, isLock, remark);
        }

        /// <summary>
        /// 货主列表条件：UserWhere.Common 之外有是否下过单（ordercount 1 下过 0 没有）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "ordercount")
            {
                // An existence test rather than a count: a value of 1 or more keeps shippers with
                // at least one order, and 0 or less keeps those with none.
                sql.Append((value.ToInt() > 0 ? "and" : "and not") + " exists (select 1 from [Order] o where o.shipperId=[UserShipper].id)");
                return true;
            }
            return UserWhere.Common(sql, "[UserShipper]", key, value);
        }

        public List<UserShipper> GetAllList(Dictionary<string, string> where, string orderBy)
        {
            return Db.Fetch<UserShipper>(UserWhere.Build<UserShipper>("select * from [UserShipper]", where, Where, orderBy));
        }

        /// <summary>
        /// 注册货主数：时间段、注册终端、城市
        /// </summary>
        public int GetCurrentUserCount(Dictionary<string, string> where)
        {
            var sql = UserWhere.Build<UserShipper>("select count(*) from [UserShipper]", where, (s, key, value) =>
            {
                // TerminalType is matched with this exact casing before the shared shipper filters
                // are tried.
                if (key == "TerminalType")
                {
                    s.Append("and terminalType=@0", value.ToInt());
                    return true;
                }
                return Where(s, key, value);
            });
            return Db.ExecuteScalar<int>(sql);
        }

        /// <summary>
        /// 企业绑定的货主
        /// </summary>
        public Repository.Page<UserShipper> GetEnterpriseUserList(int page, int size, Guid enterpriseId)
        {
            // A page below 1 is clamped to 1, and the newest shipper comes first.
            return ToPage(Db.Page<UserShipper>(Math.Max(page, 1), size,
                "select u.* from [UserShipper] u join EnterpriseCorrelation c on c.userId=u.id where c.enterpriseId=@0 order by u.createTime desc", enterpriseId));
        }

        /// <summary>
        /// 注册货主总数
        /// </summary>
        public int GetTempUserCount()
        {
            return Db.ExecuteScalar<int>("select count(*) from [UserShipper]");
        }

        /// <summary>
        /// 群发消息的货主：城市逗号分隔
        /// </summary>
        public List<UserShipper> GetUserListByCity(string citys)
        {
            // NPoco expands a list parameter into one placeholder per item, so "A,B" becomes in
            // (@0,@1). Spaces after commas stay part of the values.
            return Fetch("select * from [UserShipper] where city in (@0)", citys.Split(',').ToList());
        }

        /// <summary>
        /// 信息费支付成功：订单记为已支付
        /// </summary>
        public int PayInfoFee(string orderNo, int status, decimal amount, string userId, int payType, string flag)
        {
            // Only ispay is written, set to status. The row must match both orderNo and shipperId,
            // and the return value is the number of rows changed, which is 0 when the order is not
            // this shipper's.
            return Execute("update [Order] set ispay=@1 where orderNo=@0 and shipperId=@2", orderNo, status, userId);
        }

        /// <summary>
        /// 充值成功：记一条充值流水（交易号、实付与赠送），按充值面额（含赠送）加到货主余额；同一交易号只记一次
        /// </summary>
        public int PayShipperCharge(string tradeNo, int status, decimal chargeValue, string userId, int payType, decimal amount)
        {
            // A trade number already in the ledger returns 0 without touching the balance.
            if (Db.ExecuteScalar<int>("select count(*) from [UserShipperChargeLog] where outTransNo=@0", tradeNo) > 0)
            {
                return 0;
            }
            // giveAmount is chargeValue minus amount: paying 100 for a charge value of 120 records
            // a bonus of 20 and adds 120 to totalBalance.
            Execute("insert into [UserShipperChargeLog] (id, userId, outTransNo, type, amount, giveAmount, createTime) values (@0, @1, @2, @3, @4, @5, @6)",
                Guid.NewGuid(), userId, tradeNo, payType, amount, chargeValue - amount, DateTime.Now);
            return Execute("update [UserShipper] set totalBalance=totalBalance+@1 where id=@0", userId, chargeValue);
        }

        /// <summary>
        /// 福利券购买成功：把交易流水（orderNo）flag 所指的福利券发给货主；发出返回 1。
        /// 回调不带渠道交易号，以单号记在流水上，同一单只发一次
        /// </summary>
        public int PayWelfareDiscount(string orderNo, int status, decimal amount, string userId, int payType)
        {
            var log = new OrderTransactionLogService().GetTransactionByOrderNo(orderNo);
            // Short-circuit order matters. RecordOutNo runs only when a transaction log exists,
            // and the coupon is granted only when RecordOutNo returns true. checkLimit false skips
            // the coupon's enabled, stock and per-user checks. The city comes from the shipper
            // record and is null when that record is missing.
            return log != null && new OrderTransactionLogService().RecordOutNo(log.transactionNo, orderNo) && new UserDiscountService().GainDiscount(userId, log.flag, GetModel(userId)?.city, false) ? 1 : 0;
        }
    }
}
