namespace RENVENIX.Content.Service
{
    public class CarPushAreaSettingService
    {
    }
}
