/*
 * Serves ActivitySweepstakesMaterialSetting prize rows of a sweepstakes activity; the settings
 * service deletes them by parent id, and winning records look one up by its own id.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesMaterialSettingService : ActivityItemService<ActivitySweepstakesMaterialSetting>
    {
        public ActivitySweepstakesMaterialSettingService() : base("ActivitySweepstakesSettingId")
        {
        }

        /// <summary>
        /// 按奖项自身 id 取（中奖记录所中的奖项）
        /// </summary>
        public List<ActivitySweepstakesMaterialSetting> GetListByMyId(Guid id)
        {
            return Fetch("select * from " + TableName + " where id=@0", id);
        }
    }
}
