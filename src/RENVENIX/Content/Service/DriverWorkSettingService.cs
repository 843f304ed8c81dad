namespace RENVENIX.Content.Service
{
    public class DriverWorkSettingService
    {
    }
}
