namespace RENVENIX.Content.Model
{
    public class WorkerVIPSettingCorrelation
    {
    }
}
