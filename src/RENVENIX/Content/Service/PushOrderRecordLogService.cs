/*
 * Reads PushOrderRecordLog rows: every push for an order, newest first; a device's push count over
 * the last 30 days; and extra filters for the base Page query.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class PushOrderRecordLogService : ServiceBase<PushOrderRecordLog>
    {
        public List<PushOrderRecordLog> GetListByOrderNo(string orderNo)
        {
            return Fetch("select * from PushOrderRecordLog where orderNo=@0 order by createTime desc", orderNo);
        }

        /// <summary>
        /// 设备近 30 天收到的订单推送数
        /// </summary>
        public int GetByMobileId(string mobileId)
        {
            // DateTime.Today.AddDays(-30) is midnight 30 days back, so today and the 30 whole days
            // before it are counted.
            return Db.ExecuteScalar<int>("select count(*) from PushOrderRecordLog where mobileId=@0 and createTime>=@1", mobileId, DateTime.Today.AddDays(-30));
        }

        /// <summary>
        /// key 订单号，range 推送范围，star/end 推送时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "key":
                    sql.Append("and orderNo like @0", "%" + value + "%");
                    return true;
                case "star":
                    // DateTime.Parse throws on text that is not a date. star is inclusive and end
                    // is exclusive, so an end value with no time part leaves that day out.
                    sql.Append("and createTime>=@0", DateTime.Parse(value));
                    return true;
                case "end":
                    sql.Append("and createTime<@0", DateTime.Parse(value));
                    return true;
            }
            // Unhandled keys return false, so the base Page can still apply its equality filter to
            // them.
            return false;
        }
    }
}
