namespace RENVENIX.Content.Enum
{
    public class OrderCancelStatus
    {
    }
}
