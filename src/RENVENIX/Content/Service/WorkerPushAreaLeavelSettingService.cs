namespace RENVENIX.Content.Service
{
    public class WorkerPushAreaLeavelSettingService
    {
    }
}
