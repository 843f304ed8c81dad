namespace RENVENIX.Content.Service
{
    public class ActivityExchangeRecordLogService
    {
    }
}
