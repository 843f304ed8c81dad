/*
 * Binds the amount prizes of an exchange-code activity to ActivityItemService through the
 * activityExchangeSettingId column.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeAmountSettingService : ActivityItemService<ActivityExchangeAmountSetting>
    {
        public ActivityExchangeAmountSettingService() : base("activityExchangeSettingId")
        {
        }
    }
}
