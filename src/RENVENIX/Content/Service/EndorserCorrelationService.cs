namespace RENVENIX.Content.Service
{
    public class EndorserCorrelationService
    {
    }
}
