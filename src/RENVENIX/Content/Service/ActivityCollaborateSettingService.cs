namespace RENVENIX.Content.Service
{
    public class ActivityCollaborateSettingService
    {
    }
}
