/*
 * Keeps enterprise account balances and settles recharge payments. PayCharge reads the recharge
 * record, stops early when it is missing or already at status 1, then writes the payment details
 * and credits the balance through UpdateBalance.
 */
using System;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 企业账户
    /// </summary>
    public class EnterpriseSettingService : ServiceBase<EnterpriseSetting>
    {
        /// <summary>
        /// 余额加上 amount
        /// </summary>
        public void UpdateBalance(Guid id, decimal amount)
        {
            // The addition happens in SQL as balance+amount, so each call adds to the current
            // stored value; a negative amount lowers the balance.
            Execute("update [EnterpriseSetting] set balance=balance+@1 where id=@0", id, amount);
        }

        /// <summary>
        /// 充值支付回调：把待支付的充值记录（chargeId）记为 status，写上交易号与支付方式，企业余额加 money。
        /// 已到账的记录不重复入账；找不到记录返回 false
        /// </summary>
        public bool PayCharge(string tradeNo, int status, decimal money, string chargeId, int payType, decimal totalFee)
        {
            // chargeId must be an integer string, because int.Parse throws otherwise.
            var record = Db.SingleOrDefaultById<EnterpriseRechargeRecord>(int.Parse(chargeId));
            if (record == null)
            {
                return false;
            }
            if (record.status == 1)
            {
                // Status 1 counts as already credited, so a repeated callback returns true without
                // adding the money twice.
                return true;
            }
            // The record takes the status passed in, and its enterprise is then credited with
            // money; a callback with money 200 adds 200 to that enterprise's balance.
            Execute("update [EnterpriseRechargeRecord] set status=@1, tradeNo=@2, payType=@3 where id=@0", record.id, status, tradeNo, payType);
            UpdateBalance(record.enterpriseId, money);
            return true;
        }

        /// <summary>
        /// name 企业名称（模糊）；sysname/systel 企业管理员
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "name")
            {
                sql.Append("and name like @0", "%" + value + "%");
                return true;
            }
            return false;
        }
    }
}
