namespace RENVENIX.Content.Service
{
    public class DriverInviteAccountLogService
    {
    }
}
