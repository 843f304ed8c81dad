namespace RENVENIX.Content.Service
{
    public class SubjectAreaSettingService
    {
    }
}
