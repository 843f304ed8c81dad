namespace RENVENIX.Content.Service
{
    public class EnterpriseCorrelationService
    {
    }
}
