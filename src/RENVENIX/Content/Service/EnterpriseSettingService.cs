namespace RENVENIX.Content.Service
{
    public class EnterpriseSettingService
    {
    }
}
