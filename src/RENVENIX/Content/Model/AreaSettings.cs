namespace RENVENIX.Content.Model
{
    public class AreaSettings
    {
    }
}
