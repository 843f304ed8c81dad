namespace RENVENIX.Content.Service
{
    public class CarInfoService
    {
    }
}
