namespace RENVENIX.Content.Model
{
    public class WorkerPushAreaLeavelSetting
    {
    }
}
