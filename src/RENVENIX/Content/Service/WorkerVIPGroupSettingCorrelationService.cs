namespace RENVENIX.Content.Service
{
    public class WorkerVIPGroupSettingCorrelationService
    {
    }
}
