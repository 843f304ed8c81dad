namespace RENVENIX.Content.Model
{
    public class OrderEstimate
    {
    }
}
