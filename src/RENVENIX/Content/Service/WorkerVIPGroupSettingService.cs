namespace RENVENIX.Content.Service
{
    public class WorkerVIPGroupSettingService
    {
    }
}
