namespace RENVENIX.Content.Model
{
    public class NoOpenOrder
    {
    }
}
