namespace RENVENIX.Content.Service
{
    public class UserVIPSettingCorrelationService
    {
    }
}
