namespace RENVENIX.Content.Service
{
    public class LoginTokenService
    {
    }
}
