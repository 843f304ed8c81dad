namespace RENVENIX.Content.Service
{
    public class ActivitySweepstakesRecordLogService
    {
    }
}
