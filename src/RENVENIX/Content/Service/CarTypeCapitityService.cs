namespace RENVENIX.Content.Service
{
    public class CarTypeCapitityService
    {
    }
}
