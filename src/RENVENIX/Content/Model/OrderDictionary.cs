namespace RENVENIX.Content.Model
{
    public class OrderDictionary
    {
    }
}
