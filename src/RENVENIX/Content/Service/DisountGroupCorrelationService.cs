namespace RENVENIX.Content.Service
{
    public class DisountGroupCorrelationService
    {
    }
}
