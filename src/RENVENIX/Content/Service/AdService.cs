namespace RENVENIX.Content.Service
{
    public class AdService
    {
    }
}
