namespace RENVENIX.Content.Service
{
    public class CarAreaSettingService
    {
    }
}
