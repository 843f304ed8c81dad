namespace RENVENIX.Content.Service
{
    public class OrderItemService
    {
    }
}
