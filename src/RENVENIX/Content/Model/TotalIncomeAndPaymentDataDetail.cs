/*
 * Holds one day's platform totals: revenue and order count; payouts for endorsers, awards, coupons
 * and tax; VIP income; and driver income and bond money, each split into withdrawn and not
 * withdrawn.
 */
using System;

namespace RENVENIX.Content.Model
{
    /// <summary>
    /// 平台每日收支汇总
    /// </summary>
    public class TotalIncomeAndPaymentDataDetail
    {
        public int id { get; set; }
        /// <summary>
        /// The date is split into three ints rather than one DateTime, so a day is matched on year,
        /// month and day together.
        /// </summary>
        public int yearDate { get; set; }
        public int monthDate { get; set; }
        public int dayDate { get; set; }
        public decimal totalRevenueIncome { get; set; }
        public int totalOrderNumber { get; set; }
        public decimal totalEndorserPayment { get; set; }
        public decimal totalCarAwardPayment { get; set; }
        public decimal totalOrderAwardPayment { get; set; }
        public decimal totalRecodedAwardPayment { get; set; }
        public decimal totalVipSheepIncome { get; set; }
        public decimal totalConponPayment { get; set; }
        public decimal totalTaxPayment { get; set; }
        public decimal totalDriverIncome { get; set; }
        public decimal totalDriverIncomeWathdraw { get; set; }
        public decimal totalDriverIncomeDisWathdraw { get; set; }
        public decimal totalDriverBondMoney { get; set; }
        public decimal totalDriverBondMoneyWathdraw { get; set; }
        public decimal totalDriverBondMoneyDisWathdraw { get; set; }
    }
}
