namespace RENVENIX.Content.Model
{
    public class Ad
    {
    }
}
