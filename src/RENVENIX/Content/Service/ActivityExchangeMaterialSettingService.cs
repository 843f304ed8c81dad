namespace RENVENIX.Content.Service
{
    public class ActivityExchangeMaterialSettingService
    {
    }
}
