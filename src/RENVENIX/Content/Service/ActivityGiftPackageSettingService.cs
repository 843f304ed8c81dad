namespace RENVENIX.Content.Service
{
    public class ActivityGiftPackageSettingService
    {
    }
}
