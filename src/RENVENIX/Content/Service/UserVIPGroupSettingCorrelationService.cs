namespace RENVENIX.Content.Service
{
    public class UserVIPGroupSettingCorrelationService
    {
    }
}
