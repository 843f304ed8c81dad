namespace RENVENIX.Content.Service
{
    public class UserLeavelCorrelationService
    {
    }
}
