namespace RENVENIX.Content.Service
{
    public class ArticleService
    {
    }
}
