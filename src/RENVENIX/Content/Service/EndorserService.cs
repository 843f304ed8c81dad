namespace RENVENIX.Content.Service
{
    public class EndorserService
    {
    }
}
