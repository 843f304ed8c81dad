namespace RENVENIX.Content.Service
{
    public class StevedoreService
    {
    }
}
