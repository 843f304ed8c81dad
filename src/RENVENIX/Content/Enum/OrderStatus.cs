namespace RENVENIX.Content.Enum
{
    public class OrderStatus
    {
    }
}
