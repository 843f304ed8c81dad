namespace RENVENIX.Content.Model
{
    public class DriverAwardSettting
    {
    }
}
