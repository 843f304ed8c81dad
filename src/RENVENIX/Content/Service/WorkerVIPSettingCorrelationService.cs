namespace RENVENIX.Content.Service
{
    public class WorkerVIPSettingCorrelationService
    {
    }
}
