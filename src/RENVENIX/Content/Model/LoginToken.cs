namespace RENVENIX.Content.Model
{
    public class LoginToken
    {
    }
}
