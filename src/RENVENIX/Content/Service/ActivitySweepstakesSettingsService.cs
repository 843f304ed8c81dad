/*
 * Reads, adds and deletes sweepstakes activity settings; deleting first clears every child table
 * that points to the activity by its id, then removes the activity row itself.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesSettingsService : ServiceBase<ActivitySweepstakesSettings>
    {
        public ActivitySweepstakesSettings GetModelById(Guid id)
        {
            return GetModel(id);
        }

        public void Add(ActivitySweepstakesSettings model)
        {
            Insert(model);
        }

        /// <summary>
        /// 删除扫码抽奖活动及其奖项、中奖比例
        /// </summary>
        public void DeleteById(Guid id)
        {
            // Children are removed before the parent, so no child row is left pointing at an
            // activity that no longer exists.
            new ActivitySweepstakesManJianSettingService().DeleteByParentId(id);
            new ActivitySweepstakesDiscuntSettingService().DeleteByParentId(id);
            new ActivitySweepstakesAmountSettingService().DeleteByParentId(id);
            new ActivitySweepstakesMaterialSettingService().DeleteByParentId(id);
            new ActivitySweepstakesDetailSettingsService().DeleteByParentId(id);
            Remove(id.ToString());
        }
    }
}
