namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesAmountSetting
    {
    }
}
