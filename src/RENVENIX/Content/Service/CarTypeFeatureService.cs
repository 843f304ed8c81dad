namespace RENVENIX.Content.Service
{
    public class CarTypeFeatureService
    {
    }
}
