namespace RENVENIX.Content.Service
{
    public class BargainLogService
    {
    }
}
