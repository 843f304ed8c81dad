/*
 * Reads, adds and deletes exchange-code activities. Deleting one first clears its rows in the four
 * prize tables, then removes the activity row.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeSettingService : ServiceBase<ActivityExchangeSetting>
    {
        public ActivityExchangeSetting GetModelById(Guid id)
        {
            return GetModel(id);
        }

        public void Add(ActivityExchangeSetting model)
        {
            Insert(model);
        }

        /// <summary>
        /// 删除兑换码活动及其奖项
        /// </summary>
        public void DeleteById(Guid id)
        {
            // The prize rows are cleared first so none is left pointing at a removed activity.
            new ActivityExchangeManJianSettingService().DeleteByParentId(id);
            new ActivityExchangeDiscuntSettingService().DeleteByParentId(id);
            new ActivityExchangeAmountSettingService().DeleteByParentId(id);
            new ActivityExchangeMaterialSettingService().DeleteByParentId(id);
            // Remove takes the id as a string.
            Remove(id.ToString());
        }
    }
}
