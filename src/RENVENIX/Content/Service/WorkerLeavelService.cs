namespace RENVENIX.Content.Service
{
    public class WorkerLeavelService
    {
    }
}
