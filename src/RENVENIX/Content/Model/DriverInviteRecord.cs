namespace RENVENIX.Content.Model
{
    public class DriverInviteRecord
    {
    }
}
