namespace RENVENIX.Content.Service
{
    public class FeedBackProcessDetailService
    {
    }
}
