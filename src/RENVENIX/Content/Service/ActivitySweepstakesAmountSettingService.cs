/*
 * Reads the amount prizes of a sweepstakes, either by the parent ActivitySweepstakesSettingId or
 * by a prize's own id.
 */
using System;
using System.Collections.Generic;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesAmountSettingService : ActivityItemService<ActivitySweepstakesAmountSetting>
    {
        public ActivitySweepstakesAmountSettingService() : base("ActivitySweepstakesSettingId")
        {
        }

        /// <summary>
        /// 按奖项自身 id 取（中奖记录所中的奖项）
        /// </summary>
        public List<ActivitySweepstakesAmountSetting> GetListByMyId(Guid id)
        {
            // Gives a list for the one id, which is empty when no prize has it.
            return Fetch("select * from " + TableName + " where id=@0", id);
        }
    }
}
