namespace RENVENIX.Content.Service
{
    public class ActivityShareService
    {
    }
}
