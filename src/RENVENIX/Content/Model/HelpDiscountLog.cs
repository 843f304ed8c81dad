namespace RENVENIX.Content.Model
{
    public class HelpDiscountLog
    {
    }
}
