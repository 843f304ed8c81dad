namespace RENVENIX.Content.Service
{
    public class DiscountService
    {
    }
}
