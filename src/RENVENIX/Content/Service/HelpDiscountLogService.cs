namespace RENVENIX.Content.Service
{
    public class HelpDiscountLogService
    {
    }
}
