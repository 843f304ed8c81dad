namespace RENVENIX.Content.Service
{
    public class DriverAwardSetttingService
    {
    }
}
