namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesDiscuntSetting
    {
    }
}
