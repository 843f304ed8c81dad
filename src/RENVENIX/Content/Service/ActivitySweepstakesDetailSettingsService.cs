namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesDetailSettingsService
    {
    }
}
