namespace RENVENIX.Content.Service
{
    public class ActivityExchangeAmountSettingService
    {
    }
}
