namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesDiscuntSettingService
    {
    }
}
