namespace RENVENIX.Content.Service
{
    public class DriverInviteCorrelationService
    {
    }
}
