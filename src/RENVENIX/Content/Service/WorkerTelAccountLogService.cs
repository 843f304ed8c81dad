/*
 * Records of workers paying for contact phone numbers. PayContactFee settles one record from a
 * payment callback, and Where turns list filter keys into SQL clauses. Any key not handled here is
 * passed on to the shared time filter.
 */
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工人购买联系电话的付费记录（下单时由 App 写入，待支付）
    /// </summary>
    public class WorkerTelAccountLogService : ServiceBase<WorkerTelAccountLog>
    {
        /// <summary>
        /// 支付回调：交易号 tradeNo 的记录记为已支付，写上支付方式、第三方流水号、所联系的订单号与实付金额。
        /// 已支付的不重复处理；找不到记录返回 false
        /// </summary>
        public bool PayContactFee(string tradeNo, int payType, string outTransNo, string orderNo, decimal amount)
        {
            var log = FirstOrDefault("select * from [WorkerTelAccountLog] where tradeNo=@0", tradeNo);
            if (log == null)
            {
                return false;
            }
            // A repeat callback counts as success, and the values written by the first callback
            // stay unchanged.
            if (log.status == 1)
            {
                return true;
            }
            log.status = 1;
            log.type = payType;
            log.outTransNo = outTransNo;
            log.orderNo = orderNo;
            log.amount = amount;
            // The result is true only when the update touched at least one row.
            return Update(log) > 0;
        }

        /// <summary>
        /// key 订单号或交易号；star/end 时间；type 支付方式；city 订单所在城市，无订单时为用户的城市
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "key")
            {
                // The single @0 parameter is reused for all three columns, and the % wrapping
                // makes each one a substring match.
                sql.Append("and (orderNo like @0 or tradeNo like @0 or outTransNo like @0)", "%" + value + "%");
                return true;
            }
            if (key == "city")
            {
                // Records whose orderNo is null or empty fall back to matching the paying user's
                // city.
                sql.Append("and (orderNo in (select orderNo from [Order] where areaName like @0) or (coalesce(orderNo,'')='' and userId in (select id from Usertbl where city like @0)))", "%" + value + "%");
                return true;
            }
            // The filter is applied to createTime, and its return value tells the caller whether
            // it recognised the key.
            return MoneyFilter.Time(sql, key, value, "createTime");
        }
    }
}
