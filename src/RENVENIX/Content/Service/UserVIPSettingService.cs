namespace RENVENIX.Content.Service
{
    public class UserVIPSettingService
    {
    }
}
