namespace RENVENIX.Content.Service
{
    public class UserLeavelService
    {
    }
}
