namespace RENVENIX.Content.Service
{
    public class EmployOrderService
    {
    }
}
