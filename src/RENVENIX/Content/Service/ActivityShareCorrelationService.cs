namespace RENVENIX.Content.Service
{
    public class ActivityShareCorrelationService
    {
    }
}
