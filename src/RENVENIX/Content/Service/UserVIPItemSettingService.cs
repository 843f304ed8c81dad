namespace RENVENIX.Content.Service
{
    public class UserVIPItemSettingService
    {
    }
}
