/*
 * Reads and deletes gift packages. Deleting a package removes its ManJian and discount rules
 * before the package row.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityGiftPackageSettingService : ServiceBase<ActivityGiftPackageSetting>
    {
        public ActivityGiftPackageSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        /// <summary>
        /// 删除礼包及其满减、折扣规则
        /// </summary>
        public void DeleteById(Guid id)
        {
            // The rules are cleared first so none stay tied to a deleted package.
            new ActivityManJianSettingService().DeleteByParentId(id);
            new ActivityDiscuntSettingService().DeleteByParentId(id);
            // Remove takes the id as a string.
            Remove(id.ToString());
        }
    }
}
