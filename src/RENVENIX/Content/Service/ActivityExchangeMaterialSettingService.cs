/*
 * Binds the material prizes of an exchange-code activity to ActivityItemService through the
 * activityExchangeSettingId column.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeMaterialSettingService : ActivityItemService<ActivityExchangeMaterialSetting>
    {
        public ActivityExchangeMaterialSettingService() : base("activityExchangeSettingId")
        {
        }
    }
}
