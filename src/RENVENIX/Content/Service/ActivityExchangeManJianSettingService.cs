namespace RENVENIX.Content.Service
{
    public class ActivityExchangeManJianSettingService
    {
    }
}
