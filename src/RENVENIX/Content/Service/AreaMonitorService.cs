namespace RENVENIX.Content.Service
{
    public class AreaMonitorService
    {
    }
}
