/*
 * Reports on the shipper balance ledger, split by the Charge and Use conditions into top-ups and
 * balance payments. List and Sum start from one of those conditions and apply the request filters
 * through MoneyFilter.Apply with Where. They then page or sum the result, and a null sum comes
 * back as 0.
 */
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 货主余额流水：充值（type 1 微信、2 支付宝）与余额支付（type 3）
    /// </summary>
    public class UserShipperChargeLogService : ServiceBase<UserShipperChargeLog>
    {
        /// <summary>
        /// These raw SQL fragments end in a space because callers append "and ..." straight after
        /// them. type&lt;&gt;3 also includes any type other than 1 and 2.
        /// </summary>
        private const string Charge = "type<>3 ";
        private const string Use = "type=3 ";

        /// <summary>
        /// 充值记录
        /// </summary>
        public override Repository.Page<UserShipperChargeLog> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // Overrides the base paging so it returns top-ups only; balance payments go through
            // Page2.
            return List(Charge, pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 余额支付记录
        /// </summary>
        public Repository.Page<UserShipperChargeLog> Page2(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return List(Use, pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// 余额支付合计
        /// </summary>
        public decimal GetUserUseAmount(Dictionary<string, string> where)
        {
            return Sum("amount", Use, where);
        }

        /// <summary>
        /// 充值合计
        /// </summary>
        public decimal GetUserTotalAmount(Dictionary<string, string> where)
        {
            return Sum("amount", Charge, where);
        }

        /// <summary>
        /// 充值赠送合计
        /// </summary>
        public decimal GetUserChareAmount(Dictionary<string, string> where)
        {
            // giveAmount is the bonus part, which UserShipperService.PayShipperCharge records as
            // charge value minus paid amount.
            return Sum("giveAmount", Charge, where);
        }

        /// <summary>
        /// 充值次数：id 为货主时算其本人，为企业时算其绑定的用户
        /// </summary>
        public int GetUserTotalCount(string id)
        {
            // @0 is used twice, once as the shipper's own userId and once as an enterpriseId, so
            // one id covers either case.
            return Db.ExecuteScalar<int>("select count(*) from [UserShipperChargeLog] where " + Charge + "and (userId=@0 or userId in (select userId from [EnterpriseCorrelation] where enterpriseId=@0))", id);
        }

        /// <summary>
        /// 企业绑定用户的充值合计
        /// </summary>
        public decimal GetUserTotalAmountByCompanyId(string enterpriseId)
        {
            // A sum over no rows is SQL NULL, hence decimal? and the fallback to 0.
            return Db.ExecuteScalar<decimal?>("select sum(amount) from [UserShipperChargeLog] where " + Charge + "and userId in (select userId from [EnterpriseCorrelation] where enterpriseId=@0)", enterpriseId) ?? 0;
        }

        /// <summary>
        /// key 订单号、交易号或货主电话；star/end 时间；carType/cartype 订单车型编码
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            // Keys are compared in lower case here, so carType and cartype both match. Any other
            // key goes to MoneyFilter.Time with its original casing.
            switch (key.ToLower())
            {
                case "key":
                    // One parameter serves all three LIKE tests. A value of 138 becomes %138% and
                    // matches anywhere in the order number, trade number or shipper phone.
                    sql.Append("and (orderNo like @0 or outTransNo like @0 or userId in (select id from [UserShipper] where tel like @0))", "%" + value + "%");
                    return true;
                case "cartype":
                    sql.Append("and orderNo in (select orderNo from [Order] where carType=@0)", value);
                    return true;
            }
            return MoneyFilter.Time(sql, key, value, "createTime");
        }

        private Repository.Page<UserShipperChargeLog> List(string condition, int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // A null orderBy becomes empty, so no ordering is added; any other value is appended
            // as raw SQL. A page index below 1 is clamped to 1.
            var sql = MoneyFilter.Apply<UserShipperChargeLog>(new Sql("select * from [UserShipperChargeLog] where " + condition), where, Where).Append(orderBy ?? "");
            return ToPage(Db.Page<UserShipperChargeLog>(System.Math.Max(pageIndex, 1), pageSize, sql));
        }

        private decimal Sum(string column, string condition, Dictionary<string, string> where)
        {
            // column is concatenated into the SQL. The callers here pass only the fixed names
            // amount and giveAmount.
            return Db.ExecuteScalar<decimal?>(MoneyFilter.Apply<UserShipperChargeLog>(new Sql("select sum(" + column + ") from [UserShipperChargeLog] where " + condition), where, Where)) ?? 0;
        }
    }
}
