namespace RENVENIX.Content.Service
{
    public class OfficialEventsSettingService
    {
    }
}
