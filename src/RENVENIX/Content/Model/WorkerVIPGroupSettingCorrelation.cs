namespace RENVENIX.Content.Model
{
    public class WorkerVIPGroupSettingCorrelation
    {
    }
}
