/*
 * Binds the ManJian prizes of an exchange-code activity to ActivityItemService through the
 * activityExchangeSettingId column.
 */
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ActivityExchangeManJianSettingService : ActivityItemService<ActivityExchangeManJianSetting>
    {
        public ActivityExchangeManJianSettingService() : base("activityExchangeSettingId")
        {
        }
    }
}
