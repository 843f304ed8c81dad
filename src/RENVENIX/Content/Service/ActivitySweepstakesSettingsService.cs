namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesSettingsService
    {
    }
}
