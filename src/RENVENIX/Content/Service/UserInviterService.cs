namespace RENVENIX.Content.Service
{
    public class UserInviterService
    {
    }
}
