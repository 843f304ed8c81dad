namespace RENVENIX.Content.Model
{
    public class AdSettings
    {
    }
}
