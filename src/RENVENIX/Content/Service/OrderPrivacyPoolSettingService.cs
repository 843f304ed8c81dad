namespace RENVENIX.Content.Service
{
    public class OrderPrivacyPoolSettingService
    {
    }
}
