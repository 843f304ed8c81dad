namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesMaterialSetting
    {
    }
}
