namespace RENVENIX.Content.Service
{
    public class LargeOrderService
    {
    }
}
