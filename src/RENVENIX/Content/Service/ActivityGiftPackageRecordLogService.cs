/*
 * Lists and counts the claim records of gift packages, using activityGiftPackageSettingId as the
 * parent key.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityGiftPackageRecordLogService : ActivityItemService<ActivityGiftPackageRecordLog>
    {
        public ActivityGiftPackageRecordLogService() : base("activityGiftPackageSettingId")
        {
        }

        /// <summary>
        /// 礼包的领取次数
        /// </summary>
        public int GetCountById(Guid packageId)
        {
            // Counts all rows for the package, with no grouping by user.
            return Db.ExecuteScalar<int>("select count(*) from " + TableName + " where activityGiftPackageSettingId=@0", packageId);
        }
    }
}
