namespace RENVENIX.Content.Service
{
    public class ActivityExchangeSettingService
    {
    }
}
