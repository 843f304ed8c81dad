namespace RENVENIX.Content.Service
{
    public class SendMoneyLogService
    {
    }
}
