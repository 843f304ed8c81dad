namespace RENVENIX.Content.Service
{
    public class CityCarPriceService
    {
    }
}
