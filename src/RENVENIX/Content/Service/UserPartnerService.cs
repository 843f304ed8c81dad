namespace RENVENIX.Content.Service
{
    public class UserPartnerService
    {
    }
}
