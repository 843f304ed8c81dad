namespace RENVENIX.Content.Service
{
    public class DriverSchoolSettingService
    {
    }
}
