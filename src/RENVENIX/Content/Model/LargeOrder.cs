namespace RENVENIX.Content.Model
{
    public class LargeOrder
    {
    }
}
