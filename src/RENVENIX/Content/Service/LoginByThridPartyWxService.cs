namespace RENVENIX.Content.Service
{
    public class LoginByThridPartyWxService
    {
    }
}
