namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesSettings
    {
    }
}
