namespace RENVENIX.Content.Service
{
    public class UserVIPGroupSettingService
    {
    }
}
