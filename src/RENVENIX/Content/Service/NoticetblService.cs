namespace RENVENIX.Content.Service
{
    public class NoticetblService
    {
    }
}
