namespace RENVENIX.Content.Model
{
    public class DiscountGroup
    {
    }
}
