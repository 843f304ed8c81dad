namespace RENVENIX.Content.Service
{
    public class AdSettingsService
    {
    }
}
