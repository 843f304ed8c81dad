namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesMaterialSettingService
    {
    }
}
