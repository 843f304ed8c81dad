namespace RENVENIX.Content.Service
{
    public class CarBrandService
    {
    }
}
