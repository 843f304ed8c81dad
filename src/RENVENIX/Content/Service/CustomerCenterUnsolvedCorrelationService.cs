namespace RENVENIX.Content.Service
{
    public class CustomerCenterUnsolvedCorrelationService
    {
    }
}
