namespace RENVENIX.Content.Service
{
    public class PushAreaLeavelSettingService
    {
    }
}
