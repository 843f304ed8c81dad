namespace RENVENIX.Content.Model
{
    public class OrderGps
    {
    }
}
