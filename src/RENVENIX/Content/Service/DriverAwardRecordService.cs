/*
 * Stores and queries driver car-sticker award records: adding a record, a per-month count for one
 * driver, the latest record, paged lists, amount totals and back-office approval. The paged lists
 * go through the base Page, which calls the Where override for the name, tel, star and end keys.
 * GetAgreeApplyList first forces applyStatus 2 into a copy of the filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverAwardRecordService : ServiceBase<DriverAwardRecord>
    {
        public object Add(DriverAwardRecord model)
        {
            return Insert(model);
        }

        /// <summary>
        /// 司机本月已有的车贴奖励条数
        /// </summary>
        public int IsRepeat(string userId)
        {
            // Today minus (day - 1) days is the first of the current month; on the 15th that is
            // AddDays(-14). The count covers the first of this month up to, but not including, the
            // first of next month.
            var month = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            return Db.ExecuteScalar<int>("select count(*) from [DriverAwardRecord] where userId=@0 and createTime>=@1 and createTime<@2", userId, month, month.AddMonths(1));
        }

        /// <summary>
        /// 司机最近一条车贴奖励，没领过为 null
        /// </summary>
        public DriverAwardRecord GetDriverAwardRecordByUserId(string userId)
        {
            return FirstOrDefault("select * from [DriverAwardRecord] where userId=@0 order by createTime desc limit 1", userId);
        }

        /// <summary>
        /// 已同意的奖励
        /// </summary>
        public Repository.Page<DriverAwardRecord> GetAgreeApplyList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            var dic = new Dictionary<string, string>(where ?? new Dictionary<string, string>());
            dic["applyStatus"] = "2";
            return Page(pageIndex, pageSize, dic, orderBy);
        }

        /// <summary>
        /// 全部奖励（发放审核用）
        /// </summary>
        public Repository.Page<DriverAwardRecord> GetListByStatus(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        public decimal GetTotalAmount()
        {
            // coalesce returns 0 instead of null when there are no rows, so the decimal read never
            // sees null.
            return Db.ExecuteScalar<decimal>("select coalesce(sum(awardAmount),0) from [DriverAwardRecord]");
        }

        /// <summary>
        /// 某审核状态的奖励总额
        /// </summary>
        public decimal GetTotalAmountIn(int applyStatus)
        {
            return Db.ExecuteScalar<decimal>("select coalesce(sum(awardAmount),0) from [DriverAwardRecord] where applyStatus=@0", applyStatus);
        }

        /// <summary>
        /// 审核发放：审核状态、转账状态、说明；money 为数字时改为发放金额
        /// </summary>
        public void DoWithdraw(Guid id, int applyStatus, int dealStatus, string reason, string money)
        {
            // Loads the whole row, changes the review fields and writes it back with Update.
            // dealTime is always set to the server's current time.
            var model = GetModel(id);
            model.applyStatus = applyStatus;
            model.dealStatus = dealStatus;
            model.reason = reason;
            model.dealTime = DateTime.Now;
            decimal amount;
            // A money value that is not a number, including null or empty, keeps the stored
            // awardAmount.
            if (decimal.TryParse(money, out amount))
            {
                model.awardAmount = amount;
            }
            Update(model);
        }

        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "name":
                case "tel":
                    // The key is inlined only as one of the two literal names this case matches.
                    // The value is a parameter wrapped in % for a contains match.
                    sql.Append("and [" + key + "] like @0", "%" + value + "%");
                    return true;
                case "star":
                    // "yyyy-MM" 为整月
                    var star = Convert.ToDateTime(value);
                    sql.Append("and createTime>=@0", star);
                    // A seven-character year-month value also gets an upper bound one month later,
                    // which confines the filter to that month. A full date gets only a lower
                    // bound.
                    if (value.Length == 7)
                    {
                        sql.Append("and createTime<@0", star.AddMonths(1));
                    }
                    return true;
                case "end":
                    sql.Append("and createTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
