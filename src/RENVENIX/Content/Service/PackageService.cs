namespace RENVENIX.Content.Service
{
    public class PackageService
    {
    }
}
