namespace RENVENIX.Content.Model
{
    public class WorkerVIPGroupSetting
    {
    }
}
