namespace RENVENIX.Content.Model
{
    public class AreaPriceRule
    {
    }
}
