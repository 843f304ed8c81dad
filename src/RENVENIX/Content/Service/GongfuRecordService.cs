/*
 * Sums the counts of work clothes applications and exports them under the same filters, building
 * each query from a base Sql through MoneyFilter.Apply with this class's Where.
 */
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工服申请
    /// </summary>
    public class GongfuRecordService : ServiceBase<GongfuRecord>
    {
        /// <summary>
        /// 符合条件的申请件数合计
        /// </summary>
        public decimal GetTotalAmountAsSo(Dictionary<string, string> where)
        {
            // The "where 1=1" lets every appended condition start with "and". The sum is NULL when
            // no row matches, and ?? turns that into 0.
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<GongfuRecord>(new Sql("select sum(count) from [GongfuRecord] where 1=1 "), where, Where)) ?? 0;
        }

        /// <summary>
        /// 全部符合条件的申请（导出用）
        /// </summary>
        public List<GongfuRecord> GetAllRecordList(Dictionary<string, string> where, string orderBy)
        {
            // A null orderBy appends an empty string, leaving the rows unordered.
            return Db.Fetch<GongfuRecord>(MoneyFilter.Apply<GongfuRecord>(new Sql("select * from [GongfuRecord] where 1=1 "), where, Where).Append(orderBy ?? ""));
        }

        /// <summary>
        /// keywords 收货人或电话；star/end 申请时间；gettype 用户类型（2 司机、3 工人）
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "keywords":
                    sql.Append("and (ReceiveName like @0 or ReceiveTel like @0)", "%" + value + "%");
                    return true;
                case "gettype":
                    // gettype is compared exactly with UserType.
                    sql.Append("and UserType=@0", value);
                    return true;
            }
            // Keys not handled above go to MoneyFilter.Time with CreateTime as the column, and its
            // result is returned.
            return MoneyFilter.Time(sql, key, value, "CreateTime");
        }
    }
}
