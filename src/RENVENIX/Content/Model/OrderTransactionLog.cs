namespace RENVENIX.Content.Model
{
    public class OrderTransactionLog
    {
    }
}
