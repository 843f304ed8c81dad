namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesDetailSettings
    {
    }
}
