namespace RENVENIX.Content.Service
{
    public class MessageService
    {
    }
}
