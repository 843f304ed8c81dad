namespace RENVENIX.Content.Service
{
    public class WorkerPushAreaSettingService
    {
    }
}
