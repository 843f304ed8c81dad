namespace RENVENIX.Content.Service
{
    public class AreaPriceRuleService
    {
    }
}
