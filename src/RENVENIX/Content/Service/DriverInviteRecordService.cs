namespace RENVENIX.Content.Service
{
    public class DriverInviteRecordService
    {
    }
}
