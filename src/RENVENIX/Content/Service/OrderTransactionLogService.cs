namespace RENVENIX.Content.Service
{
    public class OrderTransactionLogService
    {
    }
}
