namespace RENVENIX.Content.Service
{
    public class ApplicationUpdateSettingService
    {
    }
}
