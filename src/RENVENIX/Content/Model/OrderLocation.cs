namespace RENVENIX.Content.Model
{
    public class OrderLocation
    {
    }
}
