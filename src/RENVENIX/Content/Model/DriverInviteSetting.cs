namespace RENVENIX.Content.Model
{
    public class DriverInviteSetting
    {
    }
}
