namespace RENVENIX.Content.Service
{
    public class AccountLogService
    {
    }
}
