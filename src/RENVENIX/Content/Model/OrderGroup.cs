namespace RENVENIX.Content.Model
{
    public class OrderGroup
    {
    }
}
