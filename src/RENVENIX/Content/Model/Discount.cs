namespace RENVENIX.Content.Model
{
    public class Discount
    {
    }
}
