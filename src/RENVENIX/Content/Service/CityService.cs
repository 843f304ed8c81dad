namespace RENVENIX.Content.Service
{
    public class CityService
    {
    }
}
