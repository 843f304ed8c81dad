namespace RENVENIX.Content.Service
{
    public class DiscountGroupService
    {
    }
}
