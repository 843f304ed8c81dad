namespace RENVENIX.Content.Service
{
    public class SubjetAnswerdService
    {
    }
}
