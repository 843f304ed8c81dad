namespace RENVENIX.Content.Service
{
    public class LoginByThridPartyAliPayService
    {
    }
}
