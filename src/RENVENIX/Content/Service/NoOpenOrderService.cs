namespace RENVENIX.Content.Service
{
    public class NoOpenOrderService
    {
    }
}
