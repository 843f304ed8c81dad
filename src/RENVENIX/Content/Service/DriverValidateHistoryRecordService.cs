/*
 * Reads and updates a driver's sticker validation history: it fetches the newest record, writes a
 * review remark onto it, counts submissions, and pages either one driver's history or all records
 * with time filters. UpdateRemorksById reuses GetDriverValidateNewRecordById, so the remark always
 * lands on the record with the latest insertTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class DriverValidateHistoryRecordService : ServiceBase<DriverValidateHistoryRecord>
    {
        /// <summary>
        /// 司机最新的车贴验证记录
        /// </summary>
        public DriverValidateHistoryRecord GetDriverValidateNewRecordById(string driverId)
        {
            return FirstOrDefault("select * from [DriverValidateHistoryRecord] where driverId=@0 order by insertTime desc limit 1", driverId);
        }

        /// <summary>
        /// 写入司机最新一条验证记录的审核意见
        /// </summary>
        public int UpdateRemorksById(string remorks, string driverId)
        {
            var record = GetDriverValidateNewRecordById(driverId);
            // When the driver has no record, nothing is written and 0 is returned. Otherwise the
            // update targets that one record's id, so older records keep their remarks.
            return record == null ? 0 : Execute("update [DriverValidateHistoryRecord] set remorks=@0 where id=@1", remorks, record.id);
        }

        /// <summary>
        /// 司机提交过的车贴验证次数
        /// </summary>
        public int SearchCountfromTable(string driverId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [DriverValidateHistoryRecord] where driverId=@0", driverId);
        }

        public Repository.Page<DriverValidateHistoryRecord> getDriverValidateHistoryList(int pageIndex, int pageSize, string driverId)
        {
            // Math.Max turns a page index of 0 or below into 1, because NPoco pages start at 1.
            return ToPage(Db.Page<DriverValidateHistoryRecord>(Math.Max(pageIndex, 1), pageSize, "select * from [DriverValidateHistoryRecord] where driverId=@0 order by insertTime desc", driverId));
        }

        /// <summary>
        /// 全部验证记录：status，star、end（insertTime）
        /// </summary>
        public Repository.Page<DriverValidateHistoryRecord> GetAllDriverValidateHistoryList(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            return Page(pageIndex, pageSize, where, orderBy);
        }

        /// <summary>
        /// Handles the time keys: star is an inclusive lower bound and end an exclusive upper bound
        /// on insertTime. Convert.ToDateTime gives DateTime.MinValue for null and throws on
        /// unparseable text. Any other key appends nothing and returns false.
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            switch (key)
            {
                case "star":
                    sql.Append("and insertTime>=@0", Convert.ToDateTime(value));
                    return true;
                case "end":
                    sql.Append("and insertTime<@0", Convert.ToDateTime(value));
                    return true;
            }
            return false;
        }
    }
}
