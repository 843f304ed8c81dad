namespace RENVENIX.Content.Service
{
    public class DriverOrderAwardSettingService
    {
    }
}
