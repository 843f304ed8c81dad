namespace RENVENIX.Content.Model
{
    public class Consumer
    {
    }
}
