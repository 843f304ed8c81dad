namespace RENVENIX.Content.Service
{
    public class ActivityDiscuntSettingService
    {
    }
}
