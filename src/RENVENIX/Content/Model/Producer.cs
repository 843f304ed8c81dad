namespace RENVENIX.Content.Model
{
    public class Producer
    {
    }
}
