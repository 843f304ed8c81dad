namespace RENVENIX.Content.Model
{
    public class CityCarPrice
    {
    }
}
