namespace RENVENIX.Content.Service
{
    public class WorkerAreaSettingService
    {
    }
}
