namespace RENVENIX.Content.Model
{
    public class WorkerAreaSetting
    {
    }
}
