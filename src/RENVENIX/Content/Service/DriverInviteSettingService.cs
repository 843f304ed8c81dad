namespace RENVENIX.Content.Service
{
    public class DriverInviteSettingService
    {
    }
}
