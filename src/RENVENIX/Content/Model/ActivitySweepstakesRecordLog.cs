namespace RENVENIX.Content.Model
{
    public class ActivitySweepstakesRecordLog
    {
    }
}
