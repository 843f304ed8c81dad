namespace RENVENIX.Content.Service
{
    public class CarTypePricetblService
    {
    }
}
