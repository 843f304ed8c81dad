namespace RENVENIX.Content.Service
{
    public class UserDiscountService
    {
    }
}
