namespace RENVENIX.Content.Model
{
    public class FeedBackProcessDetail
    {
    }
}
