/*
 * Binds the discount prizes of an exchange-code activity to ActivityItemService through the
 * activityExchangeSettingId column.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeDiscuntSettingService : ActivityItemService<ActivityExchangeDiscuntSetting>
    {
        public ActivityExchangeDiscuntSettingService() : base("activityExchangeSettingId")
        {
        }
    }
}
