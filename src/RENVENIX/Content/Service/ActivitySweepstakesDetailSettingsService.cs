/*
 * Binds the prize details of a sweepstakes to ActivityItemService through the
 * activitySweepstakesSettingsId column.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesDetailSettingsService : ActivityItemService<ActivitySweepstakesDetailSettings>
    {
        public ActivitySweepstakesDetailSettingsService() : base("activitySweepstakesSettingsId")
        {
        }
    }
}
