namespace RENVENIX.Content.Model
{
    public class OrderAddress
    {
    }
}
