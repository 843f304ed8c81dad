namespace RENVENIX.Content.Service
{
    public class DriverBonusService
    {
    }
}
