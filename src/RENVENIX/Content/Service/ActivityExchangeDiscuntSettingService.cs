namespace RENVENIX.Content.Service
{
    public class ActivityExchangeDiscuntSettingService
    {
    }
}
