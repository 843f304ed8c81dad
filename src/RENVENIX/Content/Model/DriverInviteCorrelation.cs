namespace RENVENIX.Content.Model
{
    public class DriverInviteCorrelation
    {
    }
}
