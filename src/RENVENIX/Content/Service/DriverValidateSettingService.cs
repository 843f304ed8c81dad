namespace RENVENIX.Content.Service
{
    public class DriverValidateSettingService
    {
    }
}
