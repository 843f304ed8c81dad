namespace RENVENIX.Content.Service
{
    public class AreaSettingsService
    {
    }
}
