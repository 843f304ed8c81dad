namespace RENVENIX.Content.Model
{
    public class DriverInviteAccountLog
    {
    }
}
