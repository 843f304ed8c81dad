namespace RENVENIX.Content.Service
{
    public class EndorserOrderCorrelationService
    {
    }
}
