namespace RENVENIX.Content.Model
{
    public class Message
    {
    }
}
