namespace RENVENIX.Content.Model
{
    public class CarTypeCapitity
    {
    }
}
