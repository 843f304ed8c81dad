namespace RENVENIX.Content.Service
{
    public class OrderEstimateService
    {
    }
}
