namespace RENVENIX.Content.Model
{
    public class WXWorkUtils
    {
    }
}
