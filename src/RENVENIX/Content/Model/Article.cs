namespace RENVENIX.Content.Model
{
    public class Article
    {
    }
}
