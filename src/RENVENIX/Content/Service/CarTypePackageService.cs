namespace RENVENIX.Content.Service
{
    public class CarTypePackageService
    {
    }
}
