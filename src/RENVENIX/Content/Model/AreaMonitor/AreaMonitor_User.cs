namespace RENVENIX.Content.Model.AreaMonitor
{
    public class AreaMonitor_User
    {
    }
}
