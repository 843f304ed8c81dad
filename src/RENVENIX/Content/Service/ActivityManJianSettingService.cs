namespace RENVENIX.Content.Service
{
    public class ActivityManJianSettingService
    {
    }
}
