namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesAmountSettingService
    {
    }
}
