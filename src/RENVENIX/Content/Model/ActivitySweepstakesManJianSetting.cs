namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesManJianSetting
    {
    }
}
