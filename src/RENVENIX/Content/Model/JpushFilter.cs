namespace RENVENIX.Content.Model
{
    public class JpushFilter
    {
    }
}
