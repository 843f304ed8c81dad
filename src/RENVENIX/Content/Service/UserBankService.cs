namespace RENVENIX.Content.Service
{
    public class UserBankService
    {
    }
}
