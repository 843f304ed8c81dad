namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesManJianSettingService
    {
    }
}
