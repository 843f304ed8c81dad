/*
 * Pages a user's vehicle change records newest first and approves all of that user's pending ones
 * in one update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    public class DriverVehicleChangeRecordService : ServiceBase<DriverVehicleChangeRecord>
    {
        public Page<DriverVehicleChangeRecord> getDriverVehicleRecord(int pageIndex, int pageSize, string userId)
        {
            // A page index of 0 or below is clamped to 1.
            return ToPage(Db.Page<DriverVehicleChangeRecord>(Math.Max(pageIndex, 1), pageSize, "select * from [DriverVehicleChangeRecord] where userId=@0 order by createTime desc", userId));
        }

        /// <summary>
        /// 基本资料审核通过：司机待审核的车辆变更记为通过
        /// </summary>
        public int UpdateVehicleChangeRecordStatus(Guid userId)
        {
            // Only rows still at status 0 change, so records already decided keep their status and
            // time. The return is the number of rows updated, which is 0 when none were pending.
            return Execute("update [DriverVehicleChangeRecord] set status=1, updateTime=@1 where userId=@0 and status=0", userId, DateTime.Now);
        }
    }
}
