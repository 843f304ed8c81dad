namespace RENVENIX.Content.Service
{
    public class CarTypeService
    {
    }
}
