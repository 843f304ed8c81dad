namespace RENVENIX.Content.Service
{
    public class WorkerTelAccountLogService
    {
    }
}
