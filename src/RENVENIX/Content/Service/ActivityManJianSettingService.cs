/*
 * Reads ManJian rules grouped under a gift package. The ActivityGiftPackageSettingId column is
 * passed to ActivityItemService as the parent key.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityManJianSettingService : ActivityItemService<ActivityManJianSetting>
    {
        public ActivityManJianSettingService() : base("ActivityGiftPackageSettingId")
        {
        }

        public List<ActivityManJianSetting> GetListByAcitvitiesGifPackageId(Guid packageId)
        {
            return GetListById(packageId);
        }

        public ActivityManJianSetting GetModelByAcitvitiesGifPackageId(Guid packageId)
        {
            // No order is given, so when a package has several rules the database decides which
            // one comes back; null when it has none.
            return FirstOrDefault("select * from " + TableName + " where ActivityGiftPackageSettingId=@0", packageId);
        }
    }
}
